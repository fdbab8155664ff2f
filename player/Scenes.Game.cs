// The game scene: GameManager with the board (CellManager, its cell prefab, block pool, effect templates and
// animation holders), the header labels, the skill slots and the rainbow stars, as gameplay.md E lists them for
// the board's loop. The board's object stays inactive until CellManagerBase.Initialize wakes it.
using System.Collections.Generic;
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static partial class Scenes
	{
		static void Game()
		{
			var game = Root<GameManager>("Game");
			var cellManager = Make<CellManager>("Board", game.gameObject, false);
			cellManager.transform.localPosition = new Vector3(0f, -40f, 0f);
			var board = cellManager.gameObject;

			// The cell prefab: a touchable cell with its panel, block (animated, with the bomb's count) and cover.
			var cell = Make<Cell>("Cell", board, false);
			cell.gameObject.AddComponent<BoxCollider>().size = new Vector3(54f, 60f, 1f);
			var panel = Make<Panel>("Panel", cell.gameObject);
			panel.Set("sprite", panel.gameObject.AddComponent<UISprite>());
			var block = Make<Block>("Block", cell.gameObject);
			block.sprite = block.gameObject.AddComponent<UISprite>();
			block.gameObject.AddComponent<Animator>();
			block.bombLabelCopy = Label("Bomb Count", block.gameObject);
			block.bombLabelCopy.gameObject.SetActive(false);
			var cover = Make<Cover>("Cover", cell.gameObject);
			cover.Set("sprite", cover.gameObject.AddComponent<UISprite>());
			var rainbow = Sprite("Rainbow", cover.gameObject, "rainbow");
			cover.rainbowAnim = rainbow.gameObject.AddComponent<Animator>();
			cover.rainbowChild = Animator("Rainbow Child", cover.gameObject, false);
			rainbow.gameObject.SetActive(false);
			cell.Set("cellManager", cellManager).Set("panel", panel).Set("block", block).Set("cover", cover);

			// Effect templates, in the board's space (clones go under the template's parent at a cell's place).
			var ufo = Make<UFO>("UFO", board, false);
			ufo.transform.localPosition = new Vector3(-57f, 300f, 0f);
			ufo.sprite = ufo.gameObject.AddComponent<UISprite>();
			ufo.sprite.spriteName = "enemy_1";
			ufo.ufoLight = Sprite("Light", ufo.gameObject, "ufo_light").gameObject;
			ufo.ufoLight.SetActive(false);
			var slashEffect = Make<SlashDestroy>("Slash Effect", board, false);
			slashEffect.Set("cm", cellManager).Set("anim", Animator("Beam", slashEffect.gameObject));
			var fragment = Make<Fragment>("Fragment", board, false);
			fragment.sprite = fragment.gameObject.AddComponent<UISprite>();
			var kabiEffect = Make<KabiEffect>("Kabi Effect", board, false);
			var colorEffect2 = Make<KabiEffect2>("Color Effect", board, false);
			colorEffect2.gameObject.AddComponent<UISprite>();
			var mosEffect = Make<MosquiteEffect>("Mosquito Effect", board, false);
			var chain = Sprite("Chain", board);
			chain.gameObject.SetActive(false);
			cellManager.Set("baseCell", cell).Set("blockPool", Object("Block Pool", board)).Set("ufo", ufo).Set("ufoList", new List<UFO>())
				.Set("touchEffect", Effect("Touch Effect", board, "touch")).Set("chainObject", chain)
				.Set("pointLabel", Effect("Point", board, null).AddComponent<UILabel>()).Set("comboLabel", Effect("Combo", board, null).AddComponent<UILabel>())
				.Set("fragment", fragment).Set("slash", Sprite("Slash", board, "slash").gameObject).Set("slashEffect", slashEffect.gameObject)
				.Set("ringEffect", Sprite("Ring", board, "ring").gameObject).Set("dummySlash", Sprite("Slash Preview", board, "slash").gameObject)
				.Set("dummyRing", Sprite("Ring Preview", board, "ring").gameObject).Set("sateliteWing", Effect("Satelite Wing", board, "effects_eisei"))
				.Set("dummySatelite", Thrown<DummyBlock>("Satelite Away", board)).Set("dummyOct", Effect("Oct Saved", board, "oct"))
				.Set("dummyBomb", Thrown<DummyBlock>("Bomb Explosion", board)).Set("dummyBomb2", Thrown<DummyBomb2>("Bomb Away", board))
				.Set("kabiEffect", kabiEffect.gameObject).Set("colorEffect2", colorEffect2.gameObject).Set("mosEffect", mosEffect)
				.Set("dummyHallBlock", Effect("Hall Block", board, "")).Set("dummyUFOBlock", Effect("UFO Block", board, ""))
				.Set("dummyRockClose", Effect("Rock Close", board, "rock_close")).Set("dummyBlockColorChange", Effect("Color Change", board, "color_change"));
			foreach (var name in new[] { "slash", "ringEffect", "dummySlash", "dummyRing" }) ((GameObject)Get(cellManager, name)).SetActive(false);

			// Animation holders: only their controllers are used.
			var animations = Object("Animations", board);
			foreach (var name in new[] { "blockAnim1", "blockAnim2", "blockAnim3", "increaseAnim", "rainbowAnim", "rockAnim",
				"rainbowOriginalAnim", "NoneAnim", "chainBlock1", "chainBlock2", "chainBlock3" })
				cellManager.Set(name, Animator(name, animations));
			animations.SetActive(false);

			// Header.
			var header = Object("Header", game.gameObject);
			header.transform.localPosition = new Vector3(0f, 350f, 0f);
			var moves = Label("Moves", header);
			var movesColor = Make<MovesLabelColor>("Moves Color", header).Set("label", moves);
			cellManager.Set("stageNumLabel", Label("Stage", header)).Set("targetScoreLabel", Label("Target Score", header))
				.Set("movesNameLabel", Label("Moves Name", header)).Set("movesLabel", moves).Set("scoreLabel", Label("Score", header, "0"))
				.Set("movesLabelColor", movesColor).Set("stagePlayStatus", Make<StagePlayStatusPuzzleLineCustom>("Play Status", game.gameObject))
				.Set("cam", host.Camera.GetComponent<UICamera>());

			// Skill slots (the fragments fly to their icons) and the rainbow stars.
			var stars = Make<RainbowStarControll>("Rainbow Stars", header).Set("rainbowStarNumLabel", Label("Rainbow Star Count", header));
			var skills = Make<SkillManager>("Skills", game.gameObject, false);
			skills.transform.localPosition = new Vector3(0f, -340f, 0f);
			var slots = new List<SkillSlot>();
			var icons = new List<UI2DSprite>();
			for (int i = 1; i <= 3; i++)
			{
				var slot = Touchable(Make<SkillSlot>("Skill Slot " + i, skills.gameObject, false));
				slot.transform.localPosition = new Vector3(-120f + 120f * (i - 1), 0f, 0f);
				var icon = Make<UI2DSprite>("Icon", slot.gameObject);
				icon.gameObject.AddComponent<Animator>();
				var gauge = Object("Gauge", slot.gameObject);
				slot.Set("icon", icon).Set("gauge", gauge).Set("skillGauge", Sprite("Gauge Bar", gauge, "gauge"))
					.Set("slotEnable", Sprite("Enable", slot.gameObject, "slot_on")).Set("slotDisable", Sprite("Disable", slot.gameObject, "slot_off").gameObject)
					.Set("slotActiveRing", Animator("Active Ring", slot.gameObject).gameObject);
				slots.Add(slot);
				icons.Add(icon);
			}
			skills.Set("cellManager", cellManager).Set("skillSlotList", slots).Set("rainbowStarControll", stars);
			skills.gameObject.SetActive(true);
			fragment.Set("absoluteAnim", Animator("Absolute", animations)).Set("delaultAnim", icons[0].GetComponent<Animator>()).Set("slotList", icons);
			cellManager.Set("skillManager", skills).Set("rainbowStarControll", stars);

			GamePlay(game, cellManager, skills);
			GameEnd(game, cellManager, header);
			game.Set("cellManager", cellManager).Set("skillManager", skills).Set("rainbowStarControll", stars);
			game.gameObject.SetActive(true);
		}

		/// <summary>An inactive effect template that hides itself when its animation ends (SetFalse).</summary>
		static GameObject Effect(string name, GameObject parent, string spriteName)
		{
			var effect = Object(name, parent);
			if (spriteName != null) effect.AddComponent<UISprite>().spriteName = spriteName;
			var animator = effect.AddComponent<Animator>();
			animator.runtimeAnimatorController = new RuntimeAnimatorController { name = name };
			effect.AddComponent<SetFalse>().Set("anim", animator);
			effect.SetActive(false);
			return effect;
		}

		/// <summary>An inactive template thrown off the board by a script of type T (with its Rigidbody).</summary>
		static GameObject Thrown<T>(string name, GameObject parent) where T : Component
		{
			var thrown = Object(name, parent);
			thrown.AddComponent<UISprite>();
			thrown.AddComponent<Rigidbody>();
			thrown.SetActive(false);
			thrown.AddComponent<T>();
			return thrown;
		}

		/// <summary>The board cell at (column, row) of the game scene, or null.</summary>
		public static Component BoardCell(int x, int y)
		{
			foreach (var cellManager in UnityEngine.Object.FindObjectsOfType<CellManager>())
				if (cellManager.isActiveAndEnabled && cellManager.Map != null && x >= 0 && x < 7 && y >= 0 && y < 7)
					return cellManager.Map[y, x];
			return null;
		}
	}
}
