using System;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StageSelectTests
	{
		/// <summary>Boots, taps the title's start button and lets the stage select open.</summary>
		static string Open(TestGame game, Action beforeStart = null)
		{
			game.Run("wait 3");
			beforeStart?.Invoke();
			return game.Run("tap Start Button", "wait 4", "show");
		}

		/// <summary>Writes a stage's result as the game's clear does.</summary>
		static void Clear(int stageId, int stars)
		{
			var stage = MainDatabaseController.Stage.LoadStageFromStageId(stageId);
			stage.table.ClearCount = 1;
			stage.table.StarCount = stars;
			MainDatabaseController.Stage.Update(stage);
		}

		static UserDto SavedUser()
		{
			MainDatabaseController.User.Load();
			return MainDatabaseController.User.Table[0];
		}

		[Fact]
		public void TheMapShowsTheReleasedStagesOpenAndTheRestClosedAndScrolls()
		{
			using (var game = new TestGame())
			{
				string screen = Open(game);
				Assert.Contains("Stage 1\n            Icon [bt_stage_new]\n            Label \"1\"\n            Point 1 [dot]", screen);
				Assert.Contains("Stage 2\n            Icon [bt_stage_new_off]\n            Label \"2\"\n            Point 1 [dot_2]", screen);
				Assert.DoesNotContain("Stage 16\n", screen);

				screen = game.Run("drag \"Stage 9\" \"Stage 1\"", "show");
				Assert.Contains("Stage 16\n            Icon [bt_stage_new_off]", screen);
				Assert.DoesNotContain("Stage 1\n", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void AfterAClearTheNextStageIsReleasedWithItsEffectAndTheMachineMovesToIt()
		{
			using (var game = new TestGame())
			{
				Open(game);
				Clear(1, 2);
				var next = new GameObject("Next Button").AddComponent<SceneChangeButtonCustom>();
				next.Initialize(Scene.StageSelect, 1, 2);
				UICamera.Tap(next.gameObject);
				string screen = game.Run("wait 2", "show");
				Assert.Contains("Stage 1\n            Icon [bt_stage_new]\n            Label \"1\"\n            Point 1 [dot]\n            Point 2 [dot]\n"
					+ "            Stars\n              Star 1 [star_1]\n              Star 2 [star_1]\n", screen);
				Assert.Contains("Stage 2\n            Icon [bt_stage_new_off]", screen);
				Assert.Contains("Sparkle", screen);

				screen = game.Run("wait 3", "show");
				Assert.Contains("Stage 2\n            Icon [bt_stage_new]", screen);
				Assert.Equal(Host.Find("Stage 2").transform.localPosition + new Vector3(35f, 50f, 0f), Host.Find("User Machine").transform.localPosition);
				Assert.Contains("Stage \"ステージ 2\"", screen);
				Assert.NotNull(MainDatabaseController.Stage.LoadStageFromStageId(2));
				Assert.Contains("Stage Button 2\n", screen);
				Assert.False(StageSelectManager.ReleaseFlg);
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
