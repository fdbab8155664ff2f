/*
 * Drive the game scene through TestGame's scripted commands ("tap", "trace", "wait", "show") and
 * check the board, the saved database rows and the server log. Several tests open a stage with
 * Open and then act on the CellManager that TestGame.Board returns. TraceColumn is the shared way
 * to make a sure move: it recolours a whole column before tracing it, so the move never depends on
 * the random layout the stage dealt. Every test ends by checking that Engine.Errors stayed empty.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The game scene's play around the board: alien skills, picked items, pause, the condition and help dialogs, the tutorial.</summary>
	public class GamePlayTests
	{
		/// <summary>Boots, opens the stage select (a new player's first alien joins the deck), then the stage; returns its board.</summary>
		static CellManager Open(TestGame game, int stage)
		{
			game.OpenStageSelect();
			// The three-second wait lets the stage finish loading, so the board read next belongs
			// to the requested stage.
			game.Run("stage " + stage, "wait 3");
			return TestGame.Board();
		}

		/// <summary>Gives the blocks of a column one colour and traces them from the top.</summary>
		static void TraceColumn(TestGame game, CellManager board, int x)
		{
			// Map is indexed [row, column], so y runs down column x. All seven rows get the same
			// red, level-1, non-special block, which makes the whole column one chain whatever the
			// stage dealt.
			for (int y = 0; y < 7; y++) board.Map[y, x].BlockInitialize((int)Block.Type.Red, 1, Block.Special.None);
			// For x = 1 the command is "trace 1,0 1,1 1,2 1,3 1,4 1,5 1,6". Coordinates are
			// written column first, the reverse of Map's indexing. The wait lets the break and the
			// refill finish before the caller looks at the board.
			game.Run("trace " + string.Join(" ", Enumerable.Range(0, 7).Select(y => x + "," + y)), "wait 3");
		}

		/// <summary>
		/// Single throws unless exactly one saved alien has this master id, so a missing or
		/// duplicated row fails the test here.
		/// </summary>
		static CharacterDto SavedAlien(int id) { return new CharacterDao(TestGame.Database).Load().Single(alien => alien.master.Id == id); }

		/// <summary>
		/// On stage 7 with a full gauge, the skill adds exactly 100 to the score. It leaves a block
		/// in every cell and removes its effect object once done. Afterwards the saved alien has
		/// Stamina 0 and UseCount 1, and the server log holds a type 3 history entry ending in
		/// int01=7 int02=1.
		/// </summary>
		[Fact]
		public void AYesOnAFullGaugePlaysTheCutInAndTheSkillOnTheBoardAndSavesAndSendsTheUse()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 7);
				int score = board.stageJudge.Score.Count;
				string screen = game.Run("tap Skill Slot 1", "wait 1", "show");
				Assert.Contains("UseSkill Dialog <Skill Dialog Open>\n    Alien [chara_1]\n    Skill Name \"スキル名・ポップ\"", screen);
				screen = game.Run("tap UseSkill Dialog/Yes Button", "show");
				Assert.Contains("Cut In [chara_1]", screen);
				Assert.DoesNotContain("UseSkill Dialog", screen);
				// The effect object only appears after the cut-in, hence the two-second wait. The
				// six further seconds let the skill finish before the score and board are read.
				Assert.Contains("Takolian Effect(Clone)", game.Run("wait 2", "show"));
				game.Run("wait 6");
				Assert.Equal(score + 100, board.stageJudge.Score.Count);
				Assert.All(board.Map.Cast<Cell>(), c => Assert.NotNull(c.Block));
				Assert.DoesNotContain("Takolian Effect(Clone)", game.Run("show"));

				var alien = SavedAlien(1);
				Assert.Equal(0, alien.table.Stamina);
				Assert.Equal(1, alien.table.UseCount);
				Assert.Contains(game.Host.Server.Log, l => l.Contains("/history/insertCommonHistory type=3 ") && l.EndsWith(" int01=7 int02=1"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// After one use the gauge is empty, so the next tap offers the refill dialog (1 rainbow
		/// star) instead of the skill dialog. No closes it without a cut-in or a second use, and
		/// UseCount stays 1. Tracing three full columns, 21 blocks, fills the gauge enough for the
		/// skill dialog to open again.
		/// </summary>
		[Fact]
		public void AnEmptyGaugeOffersARefillThatNoRefusesAndBreakingBlocksFillsItAgain()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 7);
				game.Run("tap Skill Slot 1", "wait 1", "tap UseSkill Dialog/Yes Button", "wait 8");
				string screen = game.Run("tap Skill Slot 1", "wait 1", "show");
				Assert.Contains("StaminaEmpty Dialog <Dialog Open>\n    Rainbow Stars \"1\"", screen);
				Assert.DoesNotContain("UseSkill Dialog", screen);
				screen = game.Run("tap StaminaEmpty Dialog/No Button", "wait 2", "show");
				Assert.DoesNotContain("StaminaEmpty Dialog", screen);
				Assert.DoesNotContain("Cut In", screen);
				Assert.Equal(1, SavedAlien(1).table.UseCount);

				TraceColumn(game, board, 0);
				TraceColumn(game, board, 1);
				TraceColumn(game, board, 6);
				Assert.Contains("UseSkill Dialog", game.Run("tap Skill Slot 1", "wait 1", "show"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// Money starts at 20. Picking and unpicking Item 3 gives its stars back, and buying Item 1
		/// leaves 16, so that purchase cost 4 and Item1 is 1. Picking Items 1 and 2 then takes 9
		/// more, down to 7, and the saved user already holds 7 when the stage opens. On the board
		/// exactly two blocks carry a non-zero slash: one between 1 and 3, and one equal to 4.
		/// </summary>
		[Fact]
		public void ItemsPickedForStarsAreGivenBackWhenUnpickedCanBeBoughtAndTakeEffectAtTheStagesFirstTouch()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				var user = MainDatabaseController.User.Table[0];
				user.Money = 20;
				game.Run("tap Stage 1", "wait 1", "tap Item 3", "tap Item 3", "tap Buy Item 1");
				Assert.Equal(new int?[] { 16, 1 }, new[] { user.Money, user.Item1 });
				Assert.Contains("Item Bought Dialog", game.Run("show"));
				game.Run("tap Item 1", "tap Item 2");
				Assert.Equal(7, user.Money);
				game.Run("tap Play Button", "wait 3");
				var board = TestGame.Board();
				// Sorting the non-zero slash values keeps the check independent of where the item
				// blocks landed on the board.
				var special = board.Map.Cast<Cell>().Select(c => c.Block.slash).Where(slash => slash != 0).OrderBy(slash => slash).ToArray();
				Assert.Equal(2, special.Length);
				Assert.InRange(special[0], 1, 3);
				Assert.Equal(4, special[1]);
				Assert.Equal(7, new UserDao(TestGame.Database).Load()[0].Money);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// One column is traced first, so Moves starts at 1. While paused, a second trace leaves
		/// Moves at 1 and the play time unchanged. Once the pause dialog closes, the time runs on
		/// and the same trace counts, giving 2.
		/// </summary>
		[Fact]
		public void ThePauseButtonStopsThePlayAndThePlayTimeUntilTheDialogIsClosedAndItsHelpSwitchesTabs()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 7);
				TraceColumn(game, board, 0);
				var status = Host.Find("Play Status").GetComponent<StagePlayStatusPuzzleLineCustom>();
				string screen = game.Run("tap Pause Button", "show");
				Assert.Contains("Pause Dialog", screen);
				Assert.True(board.PauseFlg);
				// Build.Get reads the status's "time" member by name. The later exact-equality
				// check only holds if the timer did not advance at all during the pause.
				float time = (float)Build.Get(status, "time");
				TraceColumn(game, board, 1);
				Assert.Equal(1, board.stageJudge.Moves.Count);
				Assert.Equal(time, (float)Build.Get(status, "time"));

				screen = game.Run("tap Help Button", "wait 1", "show");
				Assert.Contains("Help Dialog", screen);
				Assert.Contains("HowToPlay [help_howToPlay]", screen);
				screen = game.Run("tap Gimmick Tab Button", "wait 1", "show");
				Assert.Contains("Gimmick [help_gimmick]", screen);
				Assert.DoesNotContain("HowToPlay [help_howToPlay]", screen);
				screen = game.Run("tap ClearCondition Tab Button", "wait 1", "tap Help Dialog/Close Button", "wait 2", "show");
				Assert.DoesNotContain("Help Dialog", screen);

				screen = game.Run("tap Pause Dialog/Close Button", "wait 2", "show");
				Assert.DoesNotContain("Pause Dialog", screen);
				Assert.False(board.PauseFlg);
				Assert.True((float)Build.Get(status, "time") > time);
				TraceColumn(game, board, 1);
				Assert.Equal(2, board.stageJudge.Moves.Count);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// Without the stage select, stage 7 opens straight away. After one second its goals dialog
		/// shows the target score and the moves, and it closes with no tap within seven more
		/// seconds.
		/// </summary>
		[Fact]
		public void TheConditionDialogShowsTheStagesGoalsAndClosesByItself()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3", "stage 7", "wait 1");
				Assert.Contains("Condition Dialog <Condition Dialog Open>\n    Condition \"目標スコア 1200\"\n    Condition Moves \"残り手数 24\"", game.Run("show"));
				Assert.DoesNotContain("Condition Dialog", game.Run("wait 7", "show"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// For a new player on stage 1, taps step the tutorial's messages on. A move on cells that
		/// aren't shown scores 0, the three shown cells score 60, and the four shown next bring the
		/// score to 160. The skill step adds 100, giving 260, and five later taps end the tutorial,
		/// removing it and its skip button.
		/// </summary>
		[Fact]
		public void ANewPlayersFirstStageTutorialStepsOnWithTapsLetsOnlyTheShownCellsBeTracedUsesTheFirstAlienAndEnds()
		{
			// The alien's skill breaks a block drawn at random: a fixed seed draws the same one every run.
			using (var game = new TestGame(null, o => o.Seed = 2))
			{
				game.OpenStageSelect();
				game.Run("tap Stage 1", "wait 1", "tap Play Button", "wait 8");
				var board = TestGame.Board();
				string screen = game.Run("show");
				Assert.Contains("\\n世界へようこそ！\"", screen);
				Assert.Contains("Skip Button", screen);
				// Each "trace 0,0" on a single cell acts as a tap that moves the tutorial one
				// message on.
				game.Run("trace 0,0", "wait 3", "trace 0,0", "wait 3", "trace 0,0", "wait 3");
				screen = game.Run("show");
				Assert.Contains("Label \"まずは、こんな風になぞって繋げてみよう！\"", screen);
				Assert.Contains("Finger 1 [finger]", screen);

				// Other cells of one colour take no trace; the shown ones break.
				game.PlayAMove(board);
				Assert.Equal(0, board.stageJudge.Score.Count);
				game.Run("trace 2,3 3,3 4,3", "wait 3");
				Assert.Equal(60, board.stageJudge.Score.Count);
				screen = game.Run("show");
				Assert.Contains("Label \"いい感じだね！\\n次は４つ繋げて壊してみよう！\"", screen);
				Assert.Contains("Finger 2 [finger]", screen);
				game.Run("trace 2,4 3,4 4,4 5,4", "wait 3");
				Assert.Equal(160, board.stageJudge.Score.Count);

				for (int i = 0; i < 6; i++) game.Run("trace 0,0", "wait 3");
				screen = game.Run("show");
				Assert.Contains("Label \"ためしに下のボクのアイコンをタップしてみよう！\"", screen);
				Assert.Contains("Finger 3 [finger]", screen);
				game.Run("tap Skill Slot 1", "wait 1", "tap UseSkill Dialog/Yes Button", "wait 8");
				Assert.Equal(260, board.stageJudge.Score.Count);
				Assert.Contains("Label \"すごいでしょ！\\nボクのスキルはブロックを１つ破壊できるんだ！\"", game.Run("wait 2", "show"));

				for (int i = 0; i < 5; i++) game.Run("trace 0,0", "wait 3");
				screen = game.Run("show");
				Assert.DoesNotContain("Tutorial 1", screen);
				Assert.DoesNotContain("Skip Button", screen);
				Assert.False(board.TutorialFlg);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// In stage 2's tutorial, the nine-cell trace leaves Moves at 0, while the full ten-cell
		/// path breaks and counts one move. The two taps after that end the tutorial with Moves and
		/// Score unchanged, so that last tap breaks nothing.
		/// </summary>
		[Fact]
		public void TheSecondStagesTutorialWaitsForAChainOfTenAndItsLastTapEndsItBreakingNothing()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 2);
				string screen = game.Run("wait 5", "show");
				Assert.Contains("Label \"今度はもっとたくさん繋いで消してみよう！\"", screen);
				Assert.Contains("Finger 1 [finger]", screen);

				// Nine of the ten shown cells break nothing; all ten break and step on.
				game.Run("trace 0,6 1,6 2,6 3,6 4,6 4,5 3,5 2,5 1,5", "wait 3");
				Assert.Equal(0, board.stageJudge.Moves.Count);
				game.Run("trace 0,6 1,6 2,6 3,6 4,6 4,5 3,5 2,5 1,5 0,5", "wait 3");
				Assert.Equal(1, board.stageJudge.Moves.Count);
				int score = board.stageJudge.Score.Count;
				screen = game.Run("show");
				Assert.Contains("Label \"新しい特殊効果が現れたね！\"", screen);
				Assert.DoesNotContain("Finger 1 [finger]", screen);

				screen = game.Run("trace 0,0", "wait 3", "trace 0,0", "wait 3", "show");
				Assert.DoesNotContain("Tutorial 2", screen);
				Assert.False(board.TutorialFlg);
				Assert.Equal(new[] { 1, score }, new[] { board.stageJudge.Moves.Count, board.stageJudge.Score.Count });
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
