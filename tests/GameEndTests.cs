/*
 * Tests drive a stage to its end by setting the stage judge's counters next to an outcome, then
 * playing one move with PlayAMove, which the scores here show is worth 60 points; taps then follow
 * the dialogs. They check the saved stage row, the user row, static flags of the managers and the
 * requests sent to the server. The history requests pair resultType 1, 2 and 3 with int03, int04
 * and int05 set to 1 for a clear, a game over and a return from pause.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>A stage's end as the player reaches it: clear, game over, continue, retry, back from pause, the endless stage.</summary>
	public class GameEndTests
	{
		/// <summary>
		/// Returns the saved row for a stage id. Its counters are nullable and stay null until
		/// first set, as the game-over test shows.
		/// </summary>
		static StageDto.Table Saved(int stage)
		{
			return MainDatabaseController.Stage.LoadStageFromStageId(stage).table;
		}

		[Fact]
		public void ClearingStageOneSavesItsResultReleasesStageTwoAndTheMapShowsItOpen()
		{
			using (var game = new TestGame())
			{
				// Booting through the title's Start Button first lets the stage select run once
				// before the stage opens.
				game.Run("wait 3", "tap Start Button", "wait 5");
				var board = BoardTests.Open(game, 1);
				board.stageJudge.Score.Count = 1000;
				game.PlayAMove(board);
				// 1000 + 60 = 1060 passes 900 but not 1200, so the clear earns two stars.
				string screen = game.Run("wait 3", "show");
				Assert.Contains("Clear Logo", screen);
				Assert.Contains("High Score \"1060\"", screen);
				Assert.Contains("Star2 [star_1]", screen);
				Assert.Contains("Star3 [star_2]", screen);
				Assert.Contains("Next Stage", screen);
				// The stage select gave the first alien; stage 2 gives none.
				Assert.DoesNotContain("Alien Get Dialog", screen);
				Assert.Contains(MainDatabaseController.Character.Table, c => c.table != null && c.table.Id == (int)CharacterName.Takolien);
				var stage = Saved(1);
				Assert.Equal(new int?[] { 1060, 2, 1, 1 }, new[] { stage.ScoreMax, stage.StarCount, stage.ClearCount, stage.PlayCount });
				Assert.NotNull(MainDatabaseController.Stage.LoadStageFromStageId(2));
				Assert.Equal(1, StageSelectManager.LastTimeResult);

				screen = game.Run("tap Clear Dialog/Clear Buttons/To Stage Select", "wait 8", "show");
				// After returning to the map, stage 2's button carries the new-stage icon.
				Assert.Matches(@"Stage 2\n\s+Icon \[bt_stage_new\]", screen);
				// Stage 2's button comes with its release sound, once.
				Assert.Single(AudioSource.Played, "SeStageRelease 1");
				Assert.False(StageSelectManager.ReleaseFlg);
				Assert.NotEqual(0, game.Requests("history/addStageHistoryPlay", "resultType=1"));
				Assert.NotEqual(0, game.Requests("history/insertCommonHistory", "int03=1 int04=0 int05=0"));
				Assert.Empty(Engine.Errors);
			}
		}
	

		[Fact]
		public void AClearThatReleasesAnAliensStageShowsTheAlienGot()
		{
			using (var game = new TestGame())
			{
				// Stage 17 is added and stage 16 released, so stage 16 can be opened and cleared.
				game.OpenStageSelect(() =>
				{
					TestGame.AddStage(17);
					MainDatabaseController.Stage.ReleaseStage(16, 16);
				});
				var board = BoardTests.Open(game, 16);
				board.stageJudge.Score.Count = 3000;
				game.PlayAMove(board);
				Assert.Contains("Alien Get Dialog", game.Run("wait 3", "show"));
				// The alien now has a table row, shown by its table Id being set.
				Assert.Contains(new CharacterDao(TestGame.Database).Load(), c => c.master.Id == (int)CharacterName.NingenModoki && c.table.Id != null);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void TheClearsNextStageButtonOpensTheReleasedStage()
		{
			using (var game = new TestGame())
			{
				var board = BoardTests.Open(game, 1);
				// 600 is stage 1's target, so one more move clears the stage.
				board.stageJudge.Score.Count = 600;
				game.PlayAMove(board);
				game.Run("wait 3", "tap Clear Dialog/Clear Buttons/Next Stage", "wait 5");
				Assert.Equal(2, GameManager.StageId);
				Assert.Contains("Stage \"ステージ 2\"", game.Run("show"));
				Assert.NotEqual(0, game.Requests("history/addStageHistoryPlay", "resultType=1"));
				Assert.False(StageSelectManager.ReleaseFlg);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void OutOfMovesAskToContinueAndDecliningEndsTheStagePlayedNotCleared()
		{
			using (var game = new TestGame())
			{
				var board = BoardTests.Open(game, 1);
				// 19 of the 20 moves are used, so PlayAMove uses the last one.
				board.stageJudge.Moves.Count = 19;
				game.PlayAMove(board);
				Assert.Contains("Continue Dialog", game.Run("show"));
				string screen = game.Run("tap Continue Dialog/No Button", "wait 1", "show");
				Assert.Contains("Game Over Dialog", screen);
				Assert.DoesNotContain("Continue Dialog", screen);
				var stage = Saved(1);
				// The stage was played once but never cleared, so its clear and star counts stay
				// null.
				Assert.Equal(new int?[] { 1, null, null }, new[] { stage.PlayCount, stage.ClearCount, stage.StarCount });
				Assert.Equal(1, CellManager.GameOverCount);

				game.Run("tap Game Over Dialog/Game Over Buttons/To Stage Select", "wait 8");
				Assert.NotNull(Host.Find("Map"));
				Assert.NotEqual(0, game.Requests("history/addStageHistoryPlay", "resultType=2"));
				Assert.NotEqual(0, game.Requests("history/insertCommonHistory", "int03=0 int04=1 int05=0"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ContinuingForTenStarsGivesFiveMovesAndPlayGoesOn()
		{
			using (var game = new TestGame())
			{
				var board = BoardTests.Open(game, 1);
				board.stageJudge.Moves.Count = 19;
				game.PlayAMove(board);
				// A continue costs 10 here: 12 becomes 2, and the 9 in the next test is too few.
				var user = MainDatabaseController.User.Table[0];
				user.Money = 12;
				string screen = game.Run("tap Continue Dialog/Continue Button", "wait 1", "show");
				Assert.DoesNotContain("Continue Dialog", screen);
				// The continue gives 5 moves; one more move leaves 4 and brings no game over.
				Assert.Contains("Moves \"5\"", screen);
				Assert.Equal(2, MainDatabaseController.User.Table[0].Money);
				Assert.Equal(1, board.stageJudge.Retry.Count);

				game.PlayAMove(board);
				screen = game.Run("show");
				Assert.Contains("Moves \"4\"", screen);
				Assert.DoesNotContain("Game Over Dialog", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ContinuingWithTooFewStarsOpensTheShop()
		{
			using (var game = new TestGame())
			{
				var board = BoardTests.Open(game, 1);
				board.stageJudge.Moves.Count = 19;
				game.PlayAMove(board);
				MainDatabaseController.User.Table[0].Money = 9;
				string screen = game.Run("tap Continue Dialog/Continue Button", "wait 1", "show");
				Assert.Contains("Rainbow Star Dialog", screen);
				Assert.Contains("Continue Dialog", screen);
				// No moves are granted while the shop is open.
				Assert.Equal(0, board.stageJudge.Moves.Rest);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void RetryCostsALifeAndReloadsTheStage()
		{
			using (var game = new TestGame())
			{
				var board = BoardTests.Open(game, 1);
				board.stageJudge.Moves.Count = 19;
				game.PlayAMove(board);
				// Stamina is the lives count, and a retry spends one.
				int lives = MainDatabaseController.User.Table[0].Stamina;
				game.Run("tap Continue Dialog/No Button", "wait 1", "tap Game Over Dialog/Game Over Buttons/Retry Button", "wait 5");
				Assert.Equal(lives - 1, MainDatabaseController.User.Table[0].Stamina);
				var again = TestGame.Board();
				Assert.NotSame(board, again);
				// The retry builds a new board on stage 1 with no moves used.
				Assert.Equal(0, again.stageJudge.Moves.Count);
				Assert.Equal(1, GameManager.StageId);
				Assert.NotEqual(0, game.Requests("history/addStageHistoryPlay", "resultType=2"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void RetryWithoutALifeOpensTheLifeDialog()
		{
			using (var game = new TestGame())
			{
				var board = BoardTests.Open(game, 1);
				board.stageJudge.Moves.Count = 19;
				game.PlayAMove(board);
				MainDatabaseController.User.Table[0].Stamina = 0;
				// With no stamina, the retry opens the life dialog over the game-over dialog.
				string screen = game.Run("tap Continue Dialog/No Button", "wait 1", "tap Game Over Dialog/Game Over Buttons/Retry Button", "wait 1", "show");
				Assert.Contains("Life Dialog", screen);
				Assert.Contains("Game Over Dialog", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void BackFromPauseSavesThePlayAsInterruptedAndReturnsToTheStageSelect()
		{
			using (var game = new TestGame())
			{
				var board = BoardTests.Open(game, 1);
				game.PlayAMove(board);
				// The pause dialog is switched on directly instead of through a tap.
				Host.Find("Game").transform.Find("Pause Dialog").gameObject.SetActive(true);
				game.Run("tap Pause Dialog/To Stage Select", "wait 8");
				Assert.NotNull(Host.Find("Map"));
				var stage = Saved(1);
				// An interrupted play counts as played but not cleared.
				Assert.Equal(new int?[] { 1, null }, new[] { stage.PlayCount, stage.ClearCount });
				Assert.NotEqual(0, game.Requests("history/addStageHistoryPlay", "resultType=3"));
				Assert.NotEqual(0, game.Requests("history/insertCommonHistory", "int03=0 int04=0 int05=1"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void TheEndlessStageEndsAsAClearWhenItsSecondsRunOut()
		{
			using (var game = new TestGame())
			{
				var board = BoardTests.Open(game, -1);
				board.stageJudge.Score.Count = 500;
				// On the endless stage Moves counts the clock's seconds, as the clock test in
				// BoardTests shows. Setting 58 puts the clock close enough to its end that six
				// seconds run it out.
				game.PlayAMove(board);
				board.stageJudge.Moves.Count = 58;
				string screen = game.Run("wait 6", "show");
				Assert.Contains("Clear Dialog", screen);
				Assert.Null(Host.Find("Clear Dialog/Star1"));
				Assert.DoesNotContain("Next Stage", screen);
				var stage = Saved(-1);
				// The score is 500 + 60 = 560; the endless stage gives no stars but counts one
				// clear.
				Assert.Equal(new int?[] { 560, 0, 1 }, new[] { stage.ScoreMax, stage.StarCount, stage.ClearCount });

				game.Run("tap Clear Dialog/Clear Buttons/To Stage Select", "wait 8");
				// The play history for the endless stage is sent with stageId=-1.
				Assert.NotEqual(0, game.Requests("history/addStageHistoryPlay", "stageId=-1"));
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
