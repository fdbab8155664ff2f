// The stage select scene ("stageselect"): StageSelectManager with what it and its parts look up: the stage map,
// the start dialog, the UFO with the deck, lives and rainbow stars, the talk balloon, the level, the planet world
// with its arrows and the stage icon strip. Each part is built by its own method, so that more can be added.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static partial class Scenes
	{
		static void StageSelect()
		{
			var manager = Root<StageSelectManager>("StageSelect");
			var root = manager.gameObject;
			var animations = Inactive("Animations", root);
			var wall = Inactive("Perfection Wall", root);
			var rainbowStar = RainbowStar(root, animations);
			var life = Life(root, rainbowStar, animations);
			manager.Set("perfectionWall", wall).Set("lifeManager", life).Set("rainbowStarControll", rainbowStar)
				.Set("newStageButtonController", Map(root, manager, wall))
				.Set("startDialog", StartDialog(root, manager, life, rainbowStar, animations))
				.Set("tm", Talk(root)).Set("levelManager", Make<LevelManager>("Level", root))
				.Set("worldManager", Worlds(root, manager)).Set("stageIconManager", IconStrip(root, animations));
			Ufo(root, manager, animations);
			Deck(root, manager, animations);
			WorldArrows(root, manager);
			Menus(root, manager, animations);
			var endless = Touchable(Make<SpecialStageButton>("Endless Button", root));
			endless.Set("ssm", manager).stageNumber = -1;
			var back = Touchable(Make<SceneBackButton>("Back Button", root));
			back.Set("out", SceneEffect.FadeOut).Set("in", SceneEffect.FadeIn);
			manager.Set("toTitleButton", back.gameObject);
			Make<StageSelectAndroidBackButtonSceneTransition>("Back Key", root).Set("startDialog", Build.Get(manager, "startDialog"))
				.Set("out", SceneEffect.FadeOut).Set("in", SceneEffect.FadeIn);
			root.SetActive(true);
		}

		/// <summary>The stages of the worlds (the endless stage has none), in id order.</summary>
		static List<StageDto> WorldStages()
		{
			return MainDatabaseController.Stage.Table.Where(stage => stage.master.World != null).ToList();
		}

		/// <summary>A dialog: an inactive object with the Animator its open and close controllers are set on.</summary>
		static Animator Dialog(string name, GameObject parent)
		{
			return Make<Animator>(name, parent, false);
		}

		/// <summary>A close button for the dialog: closes it after the close animation.</summary>
		static CloseButtonOriginal CloseButton(Animator dialog, GameObject animations, StageSelectManager manager = null)
		{
			var close = Touchable(Make<CloseButtonOriginal>("Close Button", dialog.gameObject));
			close.Set("dialog", dialog.gameObject).Set("anim", dialog).Set("secondAnim", Animator(dialog.name + " Close", animations))
				.Set("ssm", manager);
			return close;
		}

		/// <summary>A plain button whose tap calls target.method (the inspector's onClick).</summary>
		static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method)
		{
			var button = Object(name, parent);
			button.AddComponent<BoxCollider>();
			ClickEvent.Add(button, target, method);
			return button;
		}

		/// <summary>The rainbow stars (the user's money) and the shop dialog that opens when they are too few.</summary>
		static RainbowStarControll RainbowStar(GameObject root, GameObject animations)
		{
			var rainbowStar = Make<RainbowStarControll>("Rainbow Star", root);
			rainbowStar.Set("rainbowStarNumLabel", Label("Count", rainbowStar.gameObject));
			Shop(rainbowStar, root, animations);
			return rainbowStar;
		}

		/// <summary>The rainbow stars' shop dialog, which opens when they are too few.</summary>
		static void Shop(RainbowStarControll rainbowStar, GameObject root, GameObject animations)
		{
			var shop = Dialog("Rainbow Star Dialog", root);
			CloseButton(shop, animations);
			rainbowStar.Set("rainbowStarDialog", shop).Set("dialogOpenAnim", Animator("Rainbow Star Dialog Open", animations));
		}

		/// <summary>The lives with the time to the next one, and the dialog that buys 5 lives for 10 stars.</summary>
		static LifeManager Life(GameObject root, RainbowStarControll rainbowStar, GameObject animations)
		{
			var life = Make<LifeManager>("Life", root);
			Button("Life Plus Button", life.gameObject, life, "OpenLifeDialogButton");
			var dialog = Dialog("Life Dialog", root);
			Button("Buy Button", dialog.gameObject, life, "LifePlusUp");
			life.Set("rainbowStarControll", rainbowStar).Set("closeButtonOriginal", CloseButton(dialog, animations))
				.Set("lifeBuyDialog", dialog.gameObject).Set("dialogOpenAnimator", Animator("Life Dialog Open", animations))
				.Set("lifeBuyLabel", Label("Message", dialog.gameObject)).Set("lifeNumLabel", Label("Lives", life.gameObject))
				.Set("lifeTimeLabel", Label("Life Time", life.gameObject));
			return life;
		}

		/// <summary>
		/// The stage map: a button a stage on a vertical scroll view, the world pictures beside them, the
		/// background, the player's machine and the sparkle of a stage's release.
		/// </summary>
		static NewStageButtonController Map(GameObject root, StageSelectManager manager, GameObject wall)
		{
			var map = Make<NewStageButtonController>("Map", root);
			var view = Make<UIPanel>("Map View", map.gameObject);
			view.clipping = UIDrawCall.Clipping.SoftClip;
			view.gameObject.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
			var all = Object("All", view.gameObject);

			var stages = WorldStages();
			var buttons = Make<ButtonParent>("Buttons", root, false);
			buttons.newStageButtonPrefabList = stages.Select((stage, i) =>
				MapButton(buttons.gameObject, stage.master.Id.Value, new Vector3(i % 2 == 0 ? -80f : 80f, -300f + 90f * i, 0f))).ToList();
			var worlds = Make<WorldParent>("World Pictures", root, false);
			worlds.worldPrefabList = stages.Select(stage => stage.master.World.Value).Distinct().Select(world =>
			{
				var picture = Sprite("World " + world, worlds.gameObject, "world_" + world);
				picture.transform.localPosition = new Vector3(0f, -300f + 90f * stages.FindIndex(stage => stage.master.World == world), 0f);
				return picture.gameObject;
			}).ToList();
			var backgrounds = Make<BackGroundParent>("Backgrounds", root, false);
			backgrounds.bgGroundPrefabList = new List<GameObject> { Sprite("Background", backgrounds.gameObject, "bg_stage").gameObject };
			var sparkle = Make<Twinkle>("Sparkle", root, false);
			Sprite("Sparkle", sparkle.gameObject, "sparkle");

			map.Set("scrollView", view.gameObject).Set("scrollViewPanel", view).Set("allParent", all)
				.Set("buttonParent", buttons).Set("worldParent", worlds).Set("bgParent", backgrounds)
				.Set("perfectionWall", wall).Set("bonusEffect", sparkle.gameObject)
				.Set("userMachine", Sprite("User Machine", all, "user_machine").gameObject).Set("ssm", manager);
			return map;
		}

		/// <summary>A stage's button on the map: its icon (open or closed), number, path dots and stars; it drops the items picked before.</summary>
		static NewStageButton MapButton(GameObject parent, int stage, Vector3 position)
		{
			var button = Touchable(Make<NewStageButton>("Stage " + stage, parent));
			button.transform.localPosition = position;
			button.gameObject.AddComponent<UIDragScrollView>();
			button.gameObject.AddComponent<ResetButton>();
			button.stageNumber = stage;
			button.icon = Sprite("Icon", button.gameObject, "bt_stage_new");
			button.icon.gameObject.AddComponent<ButtonTapAnimation>();
			button.label = Label("Label", button.gameObject);
			button.point1 = Sprite("Point 1", button.gameObject, "dot");
			button.point2 = Sprite("Point 2", button.gameObject, "dot");
			button.stageIconStar = Stars(button.gameObject);
			return button;
		}

		/// <summary>Three stars; StageIconStar shows the earned ones.</summary>
		static StageIconStar Stars(GameObject parent)
		{
			var stars = Make<StageIconStar>("Stars", parent);
			var names = new[] { "left", "center", "right" };
			for (int i = 0; i < names.Length; i++)
				stars.Set(names[i], new StageIconStar.Star().Set("front", Sprite("Star " + (i + 1), stars.gameObject, "star_1")));
			return stars;
		}

		/// <summary>
		/// The start dialog: stage number, best stars, block colours, the items to take, the close button
		/// (which sends the UFO back and gives back the picked items' stars) and the start button (to the game).
		/// </summary>
		static StartDialog StartDialog(GameObject root, StageSelectManager manager, LifeManager life, RainbowStarControll rainbowStar, GameObject animations)
		{
			var animator = Dialog("Start Dialog", root);
			var dialog = animator.gameObject.AddComponent<StartDialog>();
			dialog.keyCode = KeyCode.Escape;
			var takolien = Sprite("Takolien", dialog.gameObject, "takolien");
			takolien.gameObject.SetActive(false);
			var play = Touchable(Make<SceneChangeButtonCustom>("Play Button", dialog.gameObject));
			play.from = Scene.StageSelect;
			play.to = Scene.Game;
			Items(dialog.gameObject, rainbowStar, animations);
			dialog.Set("lifeManager", life).Set("stageLabel", Label("Stage", dialog.gameObject))
				.Set("star", Enumerable.Range(1, 3).Select(i => Sprite("Star " + i, dialog.gameObject)))
				.Set("block", Enumerable.Range(1, 4).Select(i => Sprite("Block " + i, dialog.gameObject)))
				.Set("animator", animator).Set("first", Animator("Start Dialog Open", animations))
				.Set("closeButton", CloseButton(animator, animations, manager).gameObject.AddComponent<ResetButton2>().GetComponent<CloseButtonOriginal>())
				.Set("sceneChangeButtonCustom", play)
				.Set("takolienObject", takolien.gameObject).Set("jp", "ステージ").Set("en", "Stage");
			return dialog;
		}

		/// <summary>The three items a stage can be started with, each picked for rainbow stars (given back when unpicked) or bought.</summary>
		static void Items(GameObject dialog, RainbowStarControll rainbowStar, GameObject animations)
		{
			var items = Make<ItemManager>("Items", dialog);
			var description = Label("Description", items.gameObject);
			var buttons = new List<ItemButton>();
			for (int i = 1; i <= 3; i++)
			{
				var button = Touchable(Make<ItemButton>("Item " + i, items.gameObject));
				var check = Sprite("Check", button.gameObject, "check");
				check.gameObject.SetActive(false);
				button.Set("itemManager", items).Set("num", i).Set("label", Label("Count", button.gameObject))
					.Set("check", check.gameObject).Set("itemDescription", description);
				buttons.Add(button);
			}
			var bought = Dialog("Item Bought Dialog", dialog);
			CloseButton(bought, animations);
			items.Set("rainbowStarControll", rainbowStar).Set("itemButtonList", buttons).Set("endDialog", bought)
				.Set("dialogOpenAnim", Animator("Item Dialog Open", animations));
			for (int i = 1; i <= 3; i++) Button("Buy Item " + i, items.gameObject, items, "Buy" + i);
		}

		/// <summary>The UFO that carries the deck's aliens to the start dialog and back.</summary>
		static void Ufo(GameObject root, StageSelectManager manager, GameObject animations)
		{
			var ufo = Make<StageSelectUfoManager>("UFO", root);
			ufo.Set("left", Make<UI2DSprite>("Left", ufo.gameObject)).Set("center", Make<UI2DSprite>("Center", ufo.gameObject))
				.Set("right", Make<UI2DSprite>("Right", ufo.gameObject));
			manager.Set("ufoAnim", ufo.gameObject.AddComponent<Animator>()).Set("ufoManager", ufo)
				.Set("animUfoStart", Animator("UFO Start", animations)).Set("animUfoStartBack", Animator("UFO Start Back", animations));
		}

		/// <summary>The talk balloon (a chat line, or the first-time welcome with its pointing finger).</summary>
		static TalkManager Talk(GameObject root)
		{
			var talk = Make<TalkManager>("Talk", root);
			var balloon = Animator("Balloon", talk.gameObject);
			var finger = Sprite("Finger", talk.gameObject, "finger");
			finger.gameObject.SetActive(false);
			var loginBonus = Inactive("Login Bonus Dialog", root);
			talk.Set("baloonParentAnim", balloon).Set("chatLabel", Label("Chat", balloon.gameObject))
				.Set("firstFinger", finger.gameObject).Set("loginBonusDialog", loginBonus);
			return talk;
		}

		/// <summary>The planet worlds: one a world, with a button a stage around the planet.</summary>
		static WorldManager Worlds(GameObject root, StageSelectManager manager)
		{
			var worlds = Make<WorldManager>("Worlds", root);
			var planets = WorldStages().GroupBy(stage => stage.master.World.Value).OrderBy(world => world.Key)
				.Select(world => Planet(root, (WorldName)(world.Key - 1), world.Count())).ToList();
			worlds.Set("worldPrefabList", planets).Set("myCamera", host.Camera.GetComponent<UICamera>()).Set("stageSelectManager", manager);
			return worlds;
		}

		/// <summary>A planet with its stage buttons around it, each facing outwards.</summary>
		static World Planet(GameObject root, WorldName name, int stages)
		{
			var world = Make<World>("World " + name, root, false);
			var planet = Touchable(Sprite("Planet", world.gameObject, "planet_" + name.ToString().ToLower()));
			planet.gameObject.tag = "Planet";
			var buttons = new List<StageButton>();
			for (int i = 0; i < stages; i++)
			{
				float angle = 360f / stages * i;
				var button = Touchable(Make<StageButton>("Stage Button", world.gameObject));
				button.gameObject.AddComponent<Renderer>();
				button.transform.localPosition = Quaternion.Euler(0f, angle, 0f) * new Vector3(0f, 0f, -100f);
				button.transform.localRotation = Quaternion.Euler(0f, 180f + angle, 0f);
				var text = Make<StageButtonText>("Text", button.gameObject);
				text.Set("textMesh", text.gameObject.AddComponent<TextMesh>());
				var advent = button.gameObject.AddComponent<Cross.AnimationCurveCustom>();
				advent.Set("animationCurve", AnimationCurve.Linear(0f, 0f, 0.5f, 1f)).Set("finish", new Vector2(0.5f, 1f));
				buttons.Add(button.Set("text", text).Set("animation", advent));
			}
			return world.Set("worldName", name).Set("stageButtonList", buttons);
		}

		/// <summary>The arrows to the worlds on either side.</summary>
		static void WorldArrows(GameObject root, StageSelectManager manager)
		{
			var left = Touchable(Make<WorldChangeButton>("World Left", root)).Set("target", manager);
			var right = Touchable(Make<WorldChangeButton>("World Right", root)).Set("target", manager).Set("right", true);
			manager.Set("worldChangeButtonLeft", left).Set("worldChangeButtonRight", right);
		}

		/// <summary>The strip of stage icons of the shown world, centred on the chosen one.</summary>
		static StageIconManager IconStrip(GameObject root, GameObject animations)
		{
			var strip = Make<StageIconManager>("Stage Icons", root);
			strip.gameObject.AddComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
			strip.gameObject.AddComponent<UIScrollView>();
			var grid = Make<UICenterOnChild>("Grid", strip.gameObject);
			var icon = Touchable(Make<StageIcon>("Stage Icon", grid.gameObject, false));
			var cursor = Animator("Cursor", icon.gameObject);
			cursor.gameObject.SetActive(false);
			icon.Set("icon", Sprite("Icon", icon.gameObject)).Set("cover", Sprite("Cover", icon.gameObject, "cover"))
				.Set("label", Label("Label", icon.gameObject)).Set("hit", icon.GetComponent<BoxCollider>()).Set("cursor", cursor)
				.Set("stageIconStar", Stars(icon.gameObject));
			return strip.Set("stageIcon", icon);
		}
	}
}
