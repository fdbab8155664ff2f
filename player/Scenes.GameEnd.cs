// The game scene's end, as CellManager.GameResult uses it: the live star gauge, the clear logo, the clear dialog
// with its stars (the review question and the level check on the first), score labels and buttons, the alien-get
// dialog, the continue dialog (+5 moves for 10 stars, the shop when too few), the game-over dialog with its retry
// (and the life dialog), and the pause dialog's way back to the stage select.
using UnityEngine;
using static Player.Build;

namespace Player
{
	public static partial class Scenes
	{
		static void GameEnd(GameManager game, CellManager cellManager, GameObject header)
		{
			var root = game.gameObject;
			var status = (StagePlayStatusPuzzleLineCustom)Get(cellManager, "stagePlayStatus");
			var animations = Inactive("End Animations", root);

			// The live star gauge: the bar grows with the score, its stars light at Star2 and Star3.
			var gauge = Make<StarGage>("Star Gauge", header, false);
			gauge.Set("cellManager", cellManager).Set("sprite", gauge.gameObject.AddComponent<UISprite>());
			for (int i = 1; i <= 3; i++)
			{
				var star = Make<GageStar>("GageStar" + i, header, false);
				star.Set("sprite", star.gameObject.AddComponent<UISprite>()).Set("anim", star.gameObject.AddComponent<Animator>())
					.Set("gageStarAnim", Animator("Gauge Star Light", animations)).Set("starGage", gauge);
				star.gameObject.SetActive(true);
			}
			gauge.gameObject.SetActive(true);

			// The clear logo, then the clear dialog with its stars, labels and buttons.
			var logo = Make<ClearLogo>("Clear Logo", root, false);
			logo.Set("effect", Sparkle("Logo Sparkle", root)).anim = Animator("Logo", logo.gameObject);
			var clear = Inactive("Clear Dialog", root);
			var level = Make<LevelManager>("Level", root);
			LevelUp(level, root, animations);
			var sparkle = Sparkle("Star Sparkle", clear);
			var stars = new Star[3];
			for (int i = 1; i <= 3; i++)
			{
				var star = Make<Star>("Star" + i, clear);
				star.transform.localPosition = new Vector3(-100f + 100f * (i - 1), 100f, 0f);
				var animator = Animator("Animation", star.gameObject);
				animator.enabled = false;
				star.Set("sprite", star.gameObject.AddComponent<UISprite>()).Set("anim", animator).Set("effect", sparkle)
					.Set("clearStarEffect", Sparkle("Clear Sparkle", star.gameObject));
				stars[i - 1] = star;
			}
			stars[0].Set("reviewDialog", StoreReview(root)).Set("levelManager", level);
			var resultButtons = Inactive("Clear Buttons", clear);
			var toStageSelect = GameButton<SceneChangeButtonCustom>("To Stage Select", resultButtons, Scene.StageSelect, status);
			var toNext = GameButton<SceneChangeButtonCustom>("Next Stage", resultButtons, Scene.Game, status);
			var shootingStar = Make<ShootingStar>("Shooting Star", root, false);
			shootingStar.Set("sprite", shootingStar.gameObject.AddComponent<UISprite>()).Set("child", Sparkle("Trail", root));
			var alien = Make<AlienGetDialog>("Alien Get Dialog", root, false);
			Touchable(Make<CloseButtonOriginal>("Close Button", alien.gameObject)).Set("dialog", alien.gameObject);

			// The continue dialog, the rainbow stars' shop it may open, and the moves it gives back.
			var continueDialog = Inactive("Continue Dialog", root);
			Button("Continue Button", continueDialog, cellManager, "MovesRepair");
			Touchable(Make<CloseButtonOriginal>("No Button", continueDialog)).Set("dialog", continueDialog);
			var rainbowStars = (RainbowStarControll)Get(cellManager, "rainbowStarControll");
			Shop(rainbowStars, root, animations);
			cellManager.Set("rainbowStarNumLabel", Get(rainbowStars, "rainbowStarNumLabel"));
			var movesRepair = Effect("Moves Repair", header, null);
			movesRepair.AddComponent<UILabel>();

			// The game-over dialog: back to the stage select, or retry for a life (the life dialog when none is left).
			var gameOver = Inactive("Game Over Dialog", root);
			var gameOverButtons = Inactive("Game Over Buttons", gameOver);
			var gameOverToStageSelect = GameButton<SceneChangeButtonCustom>("To Stage Select", gameOverButtons, Scene.StageSelect, status);
			var life = Dialog("Life Dialog", root);
			CloseButton(life, animations);
			GameButton<RetryButton>("Retry Button", gameOverButtons, Scene.Game, status).Set("lifeBuyDialog", life.gameObject)
				.Set("lifeBuyLabel", Label("Message", life.gameObject)).Set("dialogOpenAnimator", Animator("Life Dialog Open", animations));

			// The pause dialog's way back: the play is saved and reported as interrupted.
			var pause = (GameObject)Get(cellManager, "pauseDialog");
			Touchable(Make<StageBackButton>("To Stage Select", pause)).Set("scene", Scene.StageSelect).Set("stagePlayStatus", status)
				.Set("out", SceneEffect.ShootingStarFadeOut).Set("in", SceneEffect.ShootingStarFadeIn);

			cellManager.Set("star1", stars[0]).Set("star2", stars[1]).Set("star3", stars[2]).Set("clearLogo", logo.gameObject)
				.Set("clearDialog", clear).Set("resultButtonParent", resultButtons).Set("clearNextButton", toNext.gameObject)
				.Set("clearToStageSelect", toStageSelect).Set("clearToNextStage", toNext).Set("shootingStarParent", shootingStar.gameObject)
				.Set("resultScoreLabel", Label("Score", clear)).Set("resultHighScoreLabel", Label("High Score", clear))
				.Set("resultStageLabel", Label("Stage", clear)).Set("levelUpDialog", Get(level, "levelUpDialog")).Set("alienGetDialog", alien)
				.Set("continueDialog", continueDialog).Set("movesRepairLabel", movesRepair).Set("gameOverDialog", gameOver)
				.Set("resultGameOverButtonParent", gameOverButtons).Set("gameOverToStageSelect", gameOverToStageSelect);
		}

		/// <summary>A button of the game's dialogs that goes to a scene and then reports the play.</summary>
		static T GameButton<T>(string name, GameObject parent, Scene to, StagePlayStatusPuzzleLineCustom status) where T : SceneChangeButtonCustom
		{
			var button = Touchable(Make<T>(name, parent));
			button.from = Scene.Game;
			button.to = to;
			button.stagePlayStatus = status;
			return button;
		}

		/// <summary>An inactive sparkle template: its clones fly off and go (StarEffect with its Rigidbody).</summary>
		static GameObject Sparkle(string name, GameObject parent)
		{
			var sparkle = Inactive(name, parent);
			sparkle.AddComponent<UISprite>().spriteName = "star_effect";
			sparkle.AddComponent<Rigidbody>();
			sparkle.AddComponent<StarEffect>();
			return sparkle;
		}
	}
}
