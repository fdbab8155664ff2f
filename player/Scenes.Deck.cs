// The deck editor of the stage select scene: DeckSelectUfoManager with what it and its parts look up: the three
// slots of the UFO, the list of owned aliens, the remove zone, the close button, the deck tutorial and the notice
// shown with fewer than 4 owned aliens. The UFO and the start dialog's deck button open it.
using System.Collections.Generic;
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static partial class Scenes
	{
		static void Deck(GameObject root, StageSelectManager manager, GameObject animations)
		{
			var deck = Make<DeckSelectUfoManager>("Deck", root);
			var ufo = (StageSelectUfoManager)Build.Get(manager, "ufoManager");
			var startDialog = ((StartDialog)Build.Get(manager, "startDialog")).gameObject;
			// A slot's alien can be dragged only while the UFO stands at this place (DeckIcon compares it); the
			// stand-in's Animator moves nothing, so the UFO is put there.
			ufo.transform.localPosition = new Vector3(0f, 240f, -250f);
			ClickEvent.Add(Touchable(ufo).gameObject, deck, "DeckUfoSet");
			var deckButton = Button("Deck Button", startDialog, deck, "DeckStart2");
			deckButton.SetActive(false);

			var view = Make<UIPanel>("Deck View", deck.gameObject);
			var buttons = Object("Deck Aliens", view.gameObject);
			var slots = new List<DeckIcon>();
			string[] places = { "left", "center", "right" };
			for (int i = 1; i <= 3; i++)
			{
				var slot = Touchable(Make<DeckIcon>("Slot " + i, deck.gameObject, false));
				var drag = Touchable(Make<DeckDragIcon>("Drag Alien", slot.gameObject, false)).Set("dsuManager", deck);
				drag.sprite = drag.gameObject.AddComponent<UI2DSprite>();
				slot.sprite = Sprite("Sprite", slot.gameObject);
				slot.filterSprite = Sprite("Filter", slot.gameObject);
				slot.tapSprite = Sprite("Tap", slot.gameObject);
				slots.Add(slot.Set("deckManager", deck).Set("ufoObject", ufo.gameObject).Set("originalSprite", Build.Get(ufo, places[i - 1]))
					.Set("ddIcon", drag).Set("iconNumber", i));
			}
			var remove = Touchable(Make<DeckRemoveZone>("Remove Zone", deck.gameObject, false)).Set("ssUfoManager", ufo);
			var backFilter = Inactive("Back Filter", deck.gameObject);
			Touchable(Make<DeckCloseButton>("Close Button", backFilter)).Set("startDialog", startDialog).Set("dsuManager", deck);
			var tutorial = Dialog("Deck Tutorial Dialog", deck.gameObject);
			ClickEvent.Add(CloseButton(tutorial, animations).gameObject, deck, "TutorialOff");
			var release = Dialog("Deck Release Dialog", deck.gameObject);
			CloseButton(release, animations);
			var notice = Dialog("Not Deck Select Dialog", deck.gameObject);
			CloseButton(notice, animations);
			var ufoTap = Sprite("UFO Tap", deck.gameObject, "finger");
			ufoTap.gameObject.SetActive(false);

			deck.Set("ufoAnim", Build.Get(manager, "ufoAnim")).Set("deckUfoStartAnim", Animator("Deck UFO Start", animations))
				.Set("deckUfoEndAnim", Animator("Deck UFO End", animations)).Set("deckUfoStartAnim2", Animator("Deck UFO Start 2", animations))
				.Set("deckUfoEndAnim2", Animator("Deck UFO End 2", animations)).Set("headerAnim", Animator("Deck Header", deck.gameObject, false))
				.Set("headerStartAnim", Animator("Deck Header Start", animations)).Set("headerEndAnim", Animator("Deck Header End", animations))
				.Set("dialogOpenAnim", Animator("Deck Dialog Open", animations)).Set("notDeckSelectDialog", notice)
				.Set("backFilter", backFilter).Set("deckIconList", slots).Set("ssUfoManager", ufo).Set("scrollView", view)
				.Set("ufoTap", ufoTap.gameObject).Set("deckRleaseDialog", release.gameObject).Set("deckTutorialDialog", tutorial.gameObject)
				.Set("startDialogDeckButton", deckButton).Set("removeZone", remove.gameObject).Set("deckButtonScroll", buttons)
				.Set("deckButton", DeckAlien(deck));
		}

		/// <summary>The template of an owned alien in the list: picture, name, skill and gauge, and the picture to drag.</summary>
		static DeckButton DeckAlien(DeckSelectUfoManager deck)
		{
			var button = Touchable(Make<DeckButton>("Deck Alien", deck.gameObject, false));
			button.Set("alienSprite", Make<UI2DSprite>("Alien", button.gameObject)).Set("alienNameLabel", Label("Name", button.gameObject))
				.Set("alienDescriptionLabel", Label("Description", button.gameObject));
			var drag = Touchable(Make<DeckDragSprite>("Drag Alien", button.gameObject)).Set("dsuManager", deck);
			drag.sprite = drag.gameObject.AddComponent<UI2DSprite>();
			button.tapSprite = Sprite("Tap", button.gameObject);
			return button.Set("deckManager", deck).Set("dds", drag).Set("sprite", Sprite("Filter", button.gameObject));
		}
	}
}
