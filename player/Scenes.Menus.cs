// The stage select's menus: the login bonus dialog and the roulette it offers, the achievements, the player's
// status, the level-up dialog, the talk balloon's taps, the options (sound, language, lives-full notice) and the
// button to the library.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static partial class Scenes
	{
		static void Menus(GameObject root, StageSelectManager manager, GameObject animations)
		{
			var talk = (TalkManager)Build.Get(manager, "tm");
			LoginBonus(root, (GameObject)Build.Get(talk, "loginBonusDialog"));
			Roulette(root, animations);
			Achievements(root, animations);
			Status(root, animations);
			LevelUp((LevelManager)Build.Get(manager, "levelManager"), root, animations);
			TalkTaps(talk);
			Options(root, animations);
			Touchable(Make<SceneChangeButton>("Library Button", root)).Set("scene", Scene.Library)
				.Set("sceneCache", SceneCache.CurrentGameObjectDelete).Set("out", SceneEffect.FadeOut).Set("in", SceneEffect.FadeIn);
		}

		/// <summary>A dialog's opener: opens it with its open animation when the code asks (no touch of its own).</summary>
		static OpenButtonOriginal Opener(Animator dialog, GameObject animations)
		{
			return dialog.gameObject.AddComponent<OpenButtonOriginal>().Set("dialog", dialog.gameObject).Set("anim", dialog)
				.Set("secondAnim", Animator(dialog.name + " Open", animations));
		}

		/// <summary>The login bonus in the dialog built with the talk balloon: the week's seven days, the counts, the stars got.</summary>
		static void LoginBonus(GameObject root, GameObject dialog)
		{
			var bonus = Make<LoginBonusManager>("Login Bonus", root);
			var effect = Make<Twinkle>("Bonus Effect", root, false);
			effect.gameObject.AddComponent<UISprite>().spriteName = "sparkle";
			Touchable(Make<CloseButtonOriginal>("Close Button", dialog)).Set("dialog", dialog);
			bonus.Set("bonusPresent", Enumerable.Range(1, 7).Select(i => Sprite("Day " + i, dialog, "frame_loginbonus").gameObject).ToArray())
				.Set("LoginBonusDialog", dialog).Set("totalLabel", Label("Total", dialog)).Set("continuousLabel", Label("Continuous", dialog))
				.Set("coinGetLabel", Label("Stars", dialog)).Set("bonusEffect", effect.gameObject);
		}

		/// <summary>
		/// The roulette the login bonus offers: its button, the window with the board of prize slots, the finger and
		/// the spin button; the prize dialog (take it, or tweet for a second spin), the got-item dialog, the tweet's error.
		/// </summary>
		static void Roulette(GameObject root, GameObject animations)
		{
			var roulette = Make<RouletteManager>("Roulette", root);
			var button = Button("Roulette Button", roulette.gameObject, roulette, "TouchStart");
			var filter = Inactive("Roulette Filter", roulette.gameObject);
			var window = Inactive("Roulette Window", roulette.gameObject);
			var board = Object("Board", window);
			var slot = Make<RouletteTarget>("Slot", board, false);
			slot.itemObject = Object("Item", slot.gameObject);
			slot.itemSprite = Sprite("Icon", slot.itemObject);
			slot.itemNum = Label("Count", slot.itemObject);
			slot.frameSprite = Make<UI2DSprite>("Frame", slot.gameObject);
			var spin = Button("Spin Button", window, roulette, "CatStart");
			var balloon = Object("Balloon", window);

			var prize = Dialog("Prize Dialog", roulette.gameObject);
			var take = CloseButton(prize, animations);
			take.name = "Take Button";
			ClickEvent.Add(take.gameObject, roulette, "EnterItem");
			var got = Dialog("Got Item Dialog", roulette.gameObject);
			var ok = CloseButton(got, animations);
			ok.name = "OK Button";
			ClickEvent.Add(ok.gameObject, roulette, "EndAnime");
			var error = Dialog("Tweet Error Dialog", roulette.gameObject);
			CloseButton(error, animations);
			var tweet = Touchable(Make<NormalTweetButton>("Roulette Tweet Button", prize.gameObject));
			tweet.InputFlag = false;
			tweet.twitterOnly = true;
			tweet.target = roulette.gameObject;
			tweet.methodName = "TwitterSuccsess";
			tweet.errorLabel = Label("Message", error.gameObject);
			tweet.obo = Opener(error, animations);

			roulette.categoryList = new List<RouletteManager.Category>();
			roulette.targetList = new List<RouletteTarget>();
			roulette.getItemWindow = Opener(got, animations);
			roulette.getItemWindowfirstOpen = Opener(prize, animations);
			roulette.getItemWindowfirstClose = take;
			roulette.getItemSprite = Sprite("Icon", got.gameObject);
			roulette.getItemNumLabel = Label("Count", got.gameObject);
			roulette.getItemSpritefirst = Sprite("Icon", prize.gameObject);
			roulette.getItemNumLabelfirst = Label("Count", prize.gameObject);
			roulette.startButtonCollider = spin.GetComponent<BoxCollider>();
			roulette.baloon = balloon;
			roulette.baloonLabel = Label("Label", balloon);
			roulette.targetBase = slot;
			roulette.finger = Sprite("Finger", window, "finger");
			roulette.board = board;
			roulette.tweetButton = tweet;
			roulette.activeFalseObject = window;
			roulette.fillterPanelObject = filter;
			roulette.rouletteButtonObject = button;
			roulette.rouletteButtonLabel = Label("Label", button);
		}

		/// <summary>
		/// The achievements: the button, and the dialog listing a row an achievement (made from its template) on a
		/// vertical scroll view, which a drag on a row or on the dialog scrolls (AchieveSort shows the rows in view)
		/// within the first row and the last, eight rows high.
		/// </summary>
		static void Achievements(GameObject root, GameObject animations)
		{
			var achievements = Make<AchievementManager>("Achievements", root);
			var dialog = Dialog("Achieve Dialog", root);
			var close = CloseButton(dialog, animations);
			close.transform.localPosition = new Vector3(200f, 420f, 0f);
			ClickEvent.Add(close.gameObject, achievements, "AchieveDialogClose");
			var list = Make<UIPanel>("Achieve List", dialog.gameObject);
			list.clipping = UIDrawCall.Clipping.SoftClip;
			list.baseClipRegion = new Vector4(0f, -240f, 480f, 560f);
			var scrollView = list.gameObject.AddComponent<UIScrollView>();
			scrollView.movement = UIScrollView.Movement.Vertical;
			Touchable(dialog.gameObject.AddComponent<UIDragScrollView>()).scrollView = scrollView;
			var row = Touchable(Make<Achieve>("Achieve", list.gameObject, false));
			row.gameObject.AddComponent<UIDragScrollView>();
			var clear = Sprite("Clear", row.gameObject, "clear");
			row.Set("contentLabel", Label("Content", row.gameObject)).Set("presentNumLabel", Label("Present", row.gameObject))
				.Set("currentLabel", Label("Current", row.gameObject)).Set("achieveSprite", Sprite("Present Icon", row.gameObject))
				.Set("clearSprite", clear);
			achievements.Set("achieve", row).Set("achieveDialog", dialog.gameObject)
				.Set("dialogOpenAnim", Animator("Achieve Dialog Open", animations));
			Button("Achieve Button", root, achievements, "AchieveDialogOpen");
		}

		/// <summary>The player's status: the button and the dialog with its seven figures.</summary>
		static void Status(GameObject root, GameObject animations)
		{
			var dialog = Dialog("Status Dialog", root);
			CloseButton(dialog, animations);
			dialog.gameObject.AddComponent<UserStatusManager>().Set("statusNumLabelList",
				new[] { "Level", "Stars", "Fragments", "Aliens", "Clears", "Game Overs", "Play Time" }.Select(name => Label(name, dialog.gameObject)));
			Touchable(Make<OpenDialog>("Status Button", root)).Set("dialog", dialog.gameObject).Set("anim", dialog)
				.Set("secondAnim", Animator("Status Dialog Open", animations));
		}

		/// <summary>The level's level-up dialog (the level rises when the result screen's stars check it).</summary>
		static void LevelUp(LevelManager level, GameObject root, GameObject animations)
		{
			var dialog = Dialog("Level Up Dialog", root);
			CloseButton(dialog, animations);
			level.Set("levelLabel", Label("Message", dialog.gameObject)).Set("levelUpDialog", dialog.gameObject);
		}

		/// <summary>The talk balloon's taps: the talk button says a chat line, a tap on the balloon closes it.</summary>
		static void TalkTaps(TalkManager talk)
		{
			var balloon = (Animator)Build.Get(talk, "baloonParentAnim");
			Touchable(balloon.gameObject.AddComponent<ClickSelecter>()).Set("tm", talk);
			Button("Talk Button", talk.gameObject, talk, "PlayTalk");
		}

		/// <summary>The option button and the switches it opens and closes (sound, language, lives-full notice), with their balloon.</summary>
		static void Options(GameObject root, GameObject animations)
		{
			var option = Touchable(Make<OptionSwitch>("Option Button", root));
			option.gameObject.AddComponent<UIPanel>();
			var filter = Inactive("Option Filter", root);
			var balloon = Animator("Option Balloon", root);
			var message = Label("Label", balloon.gameObject);
			var languageFilter = Inactive("Language Filter", root);

			var sound = OptionSwitchButton<SoundSwitch>("Sound Switch", root);
			sound.Set("sprite", sound.GetComponent<UISprite>()).Set("bgm", true).Set("baloonAnim", balloon).Set("baloonLabel", message);
			var language = OptionSwitchButton<LanguageSwitch>("Language Switch", root);
			language.sprite = language.GetComponent<UISprite>();
			language.languageChangeFilter = languageFilter;
			var life = OptionSwitchButton<LifeSwitch>("Life Notice Switch", root);
			life.Set("sprite", life.GetComponent<UISprite>()).Set("baloonAnim", balloon).Set("baloonLabel", message);

			var switches = new Component[] { sound, language, life }.Select(s => s.GetComponent<Animator>()).ToList();
			option.Set("switchList", switches).Set("openList", switches.Select(s => Animator(s.name + " Open", animations)))
				.Set("closeList", switches.Select(s => Animator(s.name + " Close", animations))).Set("bgFilter", filter);
		}

		/// <summary>A closed switch of the options: its Animator, panel, picture and collider, and the switch T.</summary>
		static T OptionSwitchButton<T>(string name, GameObject root) where T : Component
		{
			var button = Make<Animator>(name, root, false);
			button.gameObject.AddComponent<UIPanel>();
			button.gameObject.AddComponent<UISprite>();
			button.gameObject.AddComponent<BoxCollider>();
			return button.gameObject.AddComponent<T>();
		}
	}
}
