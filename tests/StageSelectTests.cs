/*
 * Drives the stage-select scene end to end through TestGame. Each test boots a fresh game on its
 * own data folder and opens the map through Open, optionally editing saved user or stage rows
 * before the start tap. It then sends text commands (tap, wait, drag, show) and asserts on the
 * printed screen tree, on saved database rows and on static game state. The screen strings are
 * matched with exact indentation and newlines, so any change to the printed layout breaks them,
 * and every test also requires Engine.Errors to be empty at the end.
 */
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
			// The callback runs after the three-second boot wait but before the start tap, so
			// whatever it writes is already in place when the stage select reads the user and
			// stage tables.
			return game.OpenStageSelect(() => {
				// Today's login bonus was given before (its star would count in the money).
				MainDatabaseController.User.Table[0].BonusDatetime = DateTime.Today;
				// The caller's setup runs after the bonus date is written, so it can still change
				// the same user row before the map opens.
				beforeStart?.Invoke();
			});
		}

		[Fact]
		public void TheMapShowsTheReleasedStagesOpenAndTheRestClosedAndScrolls()
		{
			using (var game = new TestGame())
			{
				// A new user has only stage 1 released, so stage 1 uses the plain icon and stage 2
				// the _off icon.
				string screen = Open(game);
				Assert.Contains("Stage 1\n            Icon [bt_stage_new]\n            Label \"1\"\n            Point 1 [dot]", screen);
				Assert.Contains("Stage 2\n            Icon [bt_stage_new_off]\n            Label \"2\"\n            Point 1 [dot_2]", screen);
				// Stage 16 is not in the printed screen until the map has been dragged.
				Assert.DoesNotContain("Stage 16\n", screen);

				// Dragging from Stage 9 onto Stage 1's place scrolls the map, which brings Stage
				// 16 into the printout and drops Stage 1 from it.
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
				// Writes one clear with 2 stars for stage 1, then builds a hand-made button for
				// stage select with stage 1 and next stage 2, the same call a return from a won
				// game makes.
				TestGame.Clear(1, 2);
				var next = new GameObject("Next Button").AddComponent<SceneChangeButtonCustom>();
				next.Initialize(Scene.StageSelect, 1, 2);
				UICamera.Tap(next.gameObject);
				// Two seconds in, stage 1 already shows both dots and two star_1 stars, while
				// stage 2 is still off and the Sparkle of the release is on screen.
				string screen = game.Run("wait 2", "show");
				Assert.Contains("Stage 1\n            Icon [bt_stage_new]\n            Label \"1\"\n            Point 1 [dot]\n            Point 2 [dot]\n"
					+ "            Stars\n              Star 1 [star_1]\n              Star 2 [star_1]\n", screen);
				Assert.Contains("Stage 2\n            Icon [bt_stage_new_off]", screen);
				Assert.Contains("Sparkle", screen);

				// After three more seconds stage 2 is open, and its start dialog is showing.
				screen = game.Run("wait 3", "show");
				Assert.Contains("Stage 2\n            Icon [bt_stage_new]", screen);
				// The machine rests at the node's local position plus (35, 50, 0); a node at (100,
				// 200, 0) puts it at (135, 250, 0).
				Assert.Equal(Host.Find("Stage 2").transform.localPosition + new Vector3(35f, 50f, 0f), Host.Find("User Machine").transform.localPosition);
				Assert.Contains("Stage \"ステージ 2\"", screen);
				// Stage 2's row exists only after the release, and ReleaseFlg is back to false
				// once the effect has finished.
				Assert.NotNull(MainDatabaseController.Stage.LoadStageFromStageId(2));
				Assert.Contains("Stage Button 2\n", screen);
				Assert.False(StageSelectManager.ReleaseFlg);
				Assert.Empty(Engine.Errors);
			}
		}
		[Fact]
		public void TappingAnOpenStageMovesTheMachineThereAndOpensTheStartDialogWhichClosesAndSendsTheUfoBack()
		{
			using (var game = new TestGame())
			{
				// Stage 1 is cleared with 2 stars before the start tap, so the dialog can show
				// stored stars.
				Open(game, () => TestGame.Clear(1, 2));
				string screen = game.Run("tap Stage 1", "wait 1", "show");
				Assert.Equal(Host.Find("Stage 1").transform.localPosition + new Vector3(35f, 50f, 0f), Host.Find("User Machine").transform.localPosition);
				Assert.Contains("  Start Dialog <Start Dialog Open>\n", screen);
				// With 2 stars stored, Star 1 and Star 2 use star_1 and Star 3 uses star_2.
				Assert.Contains("Stage \"ステージ 1\"\n    Star 1 [star_1]\n    Star 2 [star_1]\n    Star 3 [star_2]\n"
					+ "    Block 1 [chara1_1]\n    Block 2 [chara2_1]\n    Block 3 [chara3_1]\n    Close Button\n", screen);
				Assert.Contains("UFO <UFO Start>\n    Left [chara_icon_1]\n    Center [chara_icon_empty]\n    Right [chara_icon_empty]", screen);
				// While the dialog is open the Perfection Wall is present and the Back Button is
				// absent; the closing part checks the reverse.
				Assert.Contains("Perfection Wall", screen);
				Assert.DoesNotContain("Back Button", screen);

				screen = game.Run("tap Start Dialog/Close Button", "show");
				Assert.Contains("  Start Dialog <Start Dialog Close>\n", screen);
				// The animator switches to UFO Start Back at the tap itself, before any wait.
				Assert.Equal("UFO Start Back", Host.Find("UFO").GetComponent<Animator>().runtimeAnimatorController.name);
				screen = game.Run("wait 1", "show");
				Assert.DoesNotContain("Start Dialog", screen);
				Assert.DoesNotContain("Perfection Wall", screen);
				Assert.Contains("  Back Button\n", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void TappingAClosedStageLeavesEverythingAsItWas()
		{
			using (var game = new TestGame())
			{
				string before = Open(game);
				var machine = Host.Find("User Machine").transform.localPosition;
				string after = game.Run("tap Stage 2", "wait 1", "show");
				// The full screen text must be identical before and after, so a tap on a closed
				// stage opens nothing and moves nothing.
				Assert.Equal(before, after);
				Assert.Equal(machine, Host.Find("User Machine").transform.localPosition);
				Assert.Null(MainDatabaseController.Stage.LoadStageFromStageId(2));
				// Stamina stays at the 5 a new user starts with.
				Assert.Equal(5, TestGame.SavedUser().Stamina);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void StartingAStageSpendsALifeTakesThePickedItemSavesAndLoadsTheGame()
		{
			using (var game = new TestGame())
			{
				Open(game, () =>
				{
					var user = MainDatabaseController.User.Table[0];
					user.Money = 10;
					user.Item1 = 2;
					MainDatabaseController.User.Update(0);
				});
				// The stage played before was the endless one.
				typeof(GameManager).GetProperty("StageId").SetValue(null, -1);
				// The test picks Item 1 in the start dialog before pressing Play.
				game.Run("tap Stage 1", "wait 1", "tap Item 1", "tap Play Button", "wait 2");
				var saved = TestGame.SavedUser();
				// Stamina goes from 5 to 4, Item1 from 2 to 1 and money from 10 to 6, so taking
				// Item 1 cost 4 here.
				Assert.Equal(4, saved.Stamina);
				Assert.Equal(1, saved.Item1);
				Assert.Equal(6, saved.Money);
				// StageId is overwritten from the -1 set above to the started stage.
				Assert.Equal(1, GameManager.StageId);
				Assert.Equal(1, GameManager.StageDto.master.Id);
				Assert.Equal("game", Application.loadedLevelName);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void WithNoLifeLeftTheLifeDialogOpensInsteadOfTheGame()
		{
			using (var game = new TestGame())
			{
				Open(game, () =>
				{
					MainDatabaseController.User.Table[0].Stamina = 0;
					// Stamina 0 with its use time set to now means no life has come back when Play
					// is tapped.
					MainDatabaseController.User.Table[0].StaminaUseDatetime = DateTime.Now;
					MainDatabaseController.User.Update(0);
				});
				string screen = game.Run("tap Stage 1", "wait 1", "tap Play Button", "wait 2", "show");
				Assert.Contains("Life Dialog <Life Dialog Open>\n    Buy Button\n    Close Button\n    Message \"ライフポイント回復\"", screen);
				Assert.Equal(0, TestGame.SavedUser().Stamina);
				// The scene stays on stageselect and the saved stamina stays 0.
				Assert.Equal("stageselect", Application.loadedLevelName);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void TheEndlessStageOpensTheSameDialogAndStartsWithoutALife()
		{
			using (var game = new TestGame())
			{
				Open(game);
				string screen = game.Run("tap Endless Button", "wait 1", "show");
				Assert.Contains("Stage \"エンドレス \"\n", screen);
				Assert.Contains("Takolien [takolien]", screen);
				// The endless dialog shows a Takolien entry and none of the numbered stages'
				// star_2 slots.
				Assert.DoesNotContain("Star 1 [star_2]", screen);
				game.Run("tap Play Button", "wait 2");
				// Stamina stays 5 and StageId is -1, so starting the endless stage uses no life.
				Assert.Equal(5, TestGame.SavedUser().Stamina);
				Assert.Equal(-1, GameManager.StageId);
				Assert.Equal("game", Application.loadedLevelName);
				Assert.Empty(Engine.Errors);
			}
		}
		[Fact]
		public void LivesShowTheTimeToTheNextAndComeBackEveryTenMinutesAlsoWhileTheGameIsClosed()
		{
			// The folder is kept so the second and third games reopen the same saved data.
			string folder;
			using (var game = new TestGame())
			{
				folder = game.DataFolder;
				Open(game);
				var user = MainDatabaseController.User.Table[0];
				user.Stamina = 3;
				// With 3 lives and the last use 65 seconds ago, the next life is 535 seconds away
				// on a ten-minute cycle, which prints as 08:55; only 08:5 is matched so the extra
				// second of waiting is allowed.
				user.StaminaUseDatetime = DateTime.Now.AddSeconds(-65);
				MainDatabaseController.User.Update(0);
				Assert.Contains("Lives \"3\"\n    Life Time \"08:5", game.Run("wait 1", "show"));
				// A life came back 295 seconds ago: the next comes back 295 seconds sooner.
				user.StaminaUseDatetime = DateTime.Now.AddSeconds(-895);
				// 895 seconds covers one full 600-second cycle (3 becomes 4) plus 295 seconds,
				// leaving 305 seconds, which prints as 05:05.
				Assert.Contains("Lives \"4\"\n    Life Time \"05:0", game.Run("wait 1", "show"));
				Assert.Equal(4, TestGame.SavedUser().Stamina);
				Assert.Empty(Engine.Errors);
			}
			using (var game = new TestGame(folder, null))
			{
				// This run only boots to the title and then backdates the saved use time by 25
				// minutes.
				game.Run("wait 3");
				var user = MainDatabaseController.User.Table[0];
				user.StaminaUseDatetime = DateTime.Now.AddMinutes(-25);
				MainDatabaseController.User.Update(0);
			}
			using (var game = new TestGame(folder, null))
			{
				// 1500 seconds is two and a half cycles, enough to take 4 lives past 5, so the
				// count stops at 5 and the timer reads FULL.
				Assert.Contains("Lives \"5\"\n    Life Time \"FULL\"", Open(game));
				Assert.Equal(5, TestGame.SavedUser().Stamina);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void FiveLivesCostTenStarsAndWithoutThemTheShopOpens()
		{
			using (var game = new TestGame())
			{
				Open(game, () =>
				{
					MainDatabaseController.User.Table[0].Money = 12;
					MainDatabaseController.User.Update(0);
				});
				// Buying costs 10 of the 12 stars and adds 5 lives, so stamina goes from 5 to 10
				// and the shown count becomes 2.
				string screen = game.Run("tap Life Plus Button", "tap Buy Button", "wait 1.5", "show");
				Assert.Equal(10, TestGame.SavedUser().Stamina);
				Assert.Equal(2, TestGame.SavedUser().Money);
				Assert.DoesNotContain("Life Dialog", screen);
				Assert.Contains("Count \"2\"", screen);

				// With only 2 stars left, the buy opens the Rainbow Star Dialog and leaves stamina
				// and money unchanged.
				screen = game.Run("tap Life Plus Button", "tap Buy Button", "show");
				Assert.Contains("Rainbow Star Dialog", screen);
				Assert.Equal(10, TestGame.SavedUser().Stamina);
				Assert.Equal(2, TestGame.SavedUser().Money);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ThePlanetTurnsToTheChosenStageAndTheArrowsAndTheIconStripChangeTheWorld()
		{
			using (var game = new TestGame())
			{
				Open(game, () =>
				{
					// Stages 2 and 16 are released beforehand so both of them can be opened.
					MainDatabaseController.Stage.ReleaseStage(2, 2);
					MainDatabaseController.Stage.ReleaseStage(16, 16);
				});
				string screen = game.Run("tap Stage Button 2", "wait 1", "show");
				// After the turn, the tapped button's forward vector points along -z to three
				// decimal places.
				Assert.Equal(-1f, Host.Find("Stage Button 2").transform.forward.z, 3);
				Assert.Contains("Stage \"ステージ 2\"", screen);
				Assert.Contains("Stage Icon 2\n        Cursor <Cursor>\n", screen);

				// The dialog is closed and its close waited for; World Right then loads the
				// Rainbow world with button 16, and on that world only the left arrow is shown.
				screen = game.Run("tap Start Dialog/Close Button", "wait 1.5", "tap World Right", "wait 1", "show");
				Assert.Contains("World Rainbow(Clone)\n      Planet [planet_rainbow]\n      Stage Button 16\n", screen);
				Assert.DoesNotContain("World Takoyaki", screen);
				Assert.Contains("World Left", screen);
				Assert.DoesNotContain("World Right", screen);
				Assert.Contains("Stage Icon 16\n", screen);
				// The icon strip follows the world, so it lists 16 and no longer lists 1.
				Assert.DoesNotContain("Stage Icon 1\n", screen);

				screen = game.Run("tap Stage Icon 16", "wait 1", "show");
				Assert.Contains("Stage \"ステージ 16\"", screen);
				Assert.Empty(Engine.Errors);
			}
		}
		[Fact]
		public void ReturningWithoutANextStageReleasesNothing()
		{
			using (var game = new TestGame())
			{
				Open(game);
				var back = new GameObject("Back To Map Button").AddComponent<SceneChangeButtonCustom>();
				// A null next stage means coming back from stage 1 with nothing to release.
				back.Initialize(Scene.StageSelect, 1, null);
				UICamera.Tap(back.gameObject);
				// Even after four seconds there is no Sparkle, and stage 1 keeps its open icon.
				string screen = game.Run("wait 4", "show");
				Assert.Contains("Stage 1\n            Icon [bt_stage_new]", screen);
				Assert.DoesNotContain("Sparkle", screen);
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
