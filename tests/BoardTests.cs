/*
 * Drives the game scene through TestGame's text commands (wait, stage, tap, trace, show, pause,
 * resume) and checks the CellManager that results: its Map cells and blocks, the stage judge's
 * counters, the sounds played and the screen dump. Before each trace a test paints the cells it
 * needs with TestGame.Paint, so the chain's colours are fixed rather than dealt at random. Cells
 * are named "x,y" in commands while Map is indexed [y, x], so "0,6" is Map[6, 0]. Every test ends
 * by requiring Engine.Errors to be empty.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The game scene's board as the player plays it: a stage opened, chains traced, blocks falling, the turn's obstacles.</summary>
	public class BoardTests
	{
		/// <summary>Boots, opens the stage with the player's debug entry (skipping a tutorial) and returns its board.</summary>
		internal static CellManager Open(TestGame game, int stage)
		{
			// The first wait lets the boot run before the debug stage entry, and the second gives
			// the stage time to build before Board() is read.
			game.Run("wait 3", "stage " + stage, "wait 3");
			// A stage with a tutorial starts with it: skipped once the condition dialog is gone.
			if (TestGame.Board().TutorialFlg) game.Run("wait 4", "tap Skip Button");
			return TestGame.Board();
		}

		static Cell[] Cells(CellManager board, Block.Type type)
		{
			return board.Map.Cast<Cell>().Where(c => c.Block != null && c.Block.BlockType == type).ToArray();
		}

		static int Score(CellManager board) { return board.stageJudge.Score.Count; }

		[Fact]
		public void OpeningStageOneBuildsItsBoardGoalsAndHeader()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 1);
				var judge = board.stageJudge;
				Assert.Equal(new[] { Block.Type.Red, Block.Type.Blue, Block.Type.Green }, judge.UseColor);
				Assert.Equal(new[] { 600, 20, 900, 1200 }, new[] { judge.Score.Origin, judge.Moves.Origin, judge.Star2, judge.Star3 });
				Assert.All(board.Map.Cast<Cell>(), c => Assert.Contains(c.Block.BlockType, judge.UseColor));
				string screen = game.Run("show");
				Assert.Contains("Cell 6,6", screen);
				Assert.Contains("Block [chara", screen);
				Assert.Contains("Stage \"ステージ 1\"", screen);
				Assert.Contains("Target Score \"600\"", screen);
				Assert.Contains("Moves \"20\"", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void TracingThreeSameColouredNeighboursBreaksThemForPointsAndAMove()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 1);
				TestGame.Paint(board, Block.Type.Red, "0,6", "1,6", "2,6");
				game.Run("trace 0,6 1,6 2,6");
				// Each link is worth 10 times its place in the chain, so three give 10, 20 and 30;
				// the same rule gives 100 for four and 550 for ten in the tests below.
				Assert.Equal(10 + 20 + 30, Score(board));
				// Moves.Count counts moves used, so the 1 here shows in the header as 20 - 1 = 19
				// left.
				Assert.Equal(1, board.stageJudge.Moves.Count);
				// The chain's sound rises with each block linked; the break sounds once.
				Assert.Equal(new[] { "SeBlockChain 1.1", "SeBlockChain 1.2", "SeBlockBreak 1" }, AudioSource.Played);
				string screen = game.Run("wait 3", "show");
				Assert.Contains("Score \"60\"", screen);
				Assert.Contains("Moves \"19\"", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void BrokenBlocksLetTheOnesAboveFallAndNewOnesEnterFromTheTop()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 1);
				TestGame.Paint(board, Block.Type.Green, "3,4", "3,5", "3,6");
				// These are the blocks in rows 0 to 3 of column 3, above the three cells about to
				// break.
				var above = Enumerable.Range(0, 4).Select(y => board.Map[y, 3].Block).ToArray();
				game.Run("trace 3,4 3,5 3,6", "wait 3");
				// Three blocks broke below, so each kept block drops exactly three rows: the block
				// from row y ends in row y + 3.
				for (int y = 0; y < 4; y++) Assert.Same(above[y], board.Map[y + 3, 3].Block);
				for (int y = 0; y < 3; y++) Assert.DoesNotContain(board.Map[y, 3].Block, above);
				Assert.All(board.Map.Cast<Cell>(), c => Assert.Contains(c.Block.BlockType, board.stageJudge.UseColor));
				Assert.All(board.Map.Cast<Cell>(), c => Assert.Equal(Vector3.zero, c.Block.transform.localPosition));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void EachMoveCountsDownBombsSpreadsMouldMovesLavaTurnsWellsRecoloursAndSendsTheUfo()
		{
			// The obstacles' moves are drawn at random: a fixed seed deals the same ones every run.
			using (var game = new TestGame(null, o => o.Seed = 0))
			{
				// Stage 15 holds the obstacles checked here, and every count and place asserted
				// after each move holds for seed 0 only.
				var board = Open(game, 15);
				Assert.Contains("UFO [enemy_1]", game.Run("show"));

				TestGame.Paint(board, Block.Type.Red, "0,6", "1,6", "2,6");
				game.Run("trace 0,6 1,6 2,6", "wait 3");
				Assert.Equal(3, Cells(board, Block.Type.Bomb).Single().Block.hitPoint);
				Assert.Equal("3", Cells(board, Block.Type.Bomb).Single().Block.bombLabelCopy.text);
				Assert.Equal(2, Cells(board, Block.Type.Increase).Length);
				Assert.Equal(Block.Type.Nova, board.Map[0, 3].Block.BlockType);
				Assert.NotEqual(board.Map[0, 3], Cells(board, Block.Type.Rock).Single());
				Assert.Equal(Panel.Special.Restrict3, board.Map[3, 3].Panel.SpecialType);
				Assert.NotNull(board.Map[4, 1].Block.blockNewColor);
				Assert.Contains("UFO [enemy_2]", game.Run("show"));

				// The second move gives the next state of each obstacle: the bomb goes from 3 to 2
				// and Increase from 2 to 3 blocks, cell 3,0 holds a plain colour again, the panel
				// at 3,3 goes from Restrict3 to Restrict2, and the UFO's light shows.
				TestGame.Paint(board, Block.Type.Red, "0,6", "1,6", "2,6");
				game.Run("trace 0,6 1,6 2,6", "wait 1");
				Assert.Equal(2, Cells(board, Block.Type.Bomb).Single().Block.hitPoint);
				Assert.Equal(3, Cells(board, Block.Type.Increase).Length);
				Assert.True(Block.IsExistColor(board.Map[0, 3].Block.BlockType));
				Assert.Equal(Panel.Special.Restrict2, board.Map[3, 3].Panel.SpecialType);
				Assert.Contains("Light [ufo_light]", game.Run("show"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void WithNoChainLeftTheBoardIsShuffledAndAfterFiveIdleSecondsAChainIsHinted()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 1);
				// Three colours so that no two neighbours match: nothing can be traced.
				foreach (Cell c in board.Map)
					TestGame.Paint(board, (Block.Type)(1 + ((c.Index.x - c.Index.y + (c.Index.x + 1) / 2) % 3 + 3) % 3), c.Index.x + "," + c.Index.y);
				// The painting gives type 1 + ((x - y + (x + 1) / 2) mod 3), with + 3 and a second
				// % 3 because C#'s % keeps the sign. So (0,0) gets 1 and its neighbours (1,0) and
				// (1,1) get 3 and 2, while (0,1), whose inner value is -1, gets 3. The one-cell
				// trace breaks nothing, and the six-second wait passes the five idle seconds.
				game.Run("trace 0,0", "wait 6");
				// Hint blocks are those whose Animator controller name starts with chainBlock.
				// Sorting by that name gives the order the next trace follows, and the 60 points
				// after it show that three blocks linked.
				var hint = board.Map.Cast<Cell>().Where(c => c.Block.GetComponent<Animator>().runtimeAnimatorController?.name.StartsWith("chainBlock") == true)
					.OrderBy(c => c.Block.GetComponent<Animator>().runtimeAnimatorController.name).ToArray();
				Assert.Equal(3, hint.Length);
				game.Run("trace " + string.Join(" ", hint.Select(c => c.Index.x + "," + c.Index.y)));
				Assert.Equal(60, Score(board));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void NeighboursOfAnEvenColumnAreInItsRowAndTheRowBelow()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 1);
				// Column 2 is even, so its neighbours in columns 1 and 3 sit in rows 3 and 4. That
				// means 1,2 and 3,2 do not touch 2,3, and the trace breaks nothing.
				TestGame.Paint(board, Block.Type.Red, "1,2", "2,3", "3,2");
				game.Run("trace 1,2 2,3 3,2");
				Assert.Equal(0, Score(board));
				TestGame.Paint(board, Block.Type.Red, "1,4", "3,4");
				game.Run("trace 1,4 2,3 3,4");
				Assert.Equal(60, Score(board));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void TwoBlocksOtherColoursAndBackTrackingBreakNothing()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 1);
				TestGame.Paint(board, Block.Type.Red, "0,6", "1,6", "3,6");
				TestGame.Paint(board, Block.Type.Blue, "2,6");
				var block = board.Map[6, 0].Block;
				// Two links alone do not break, and neither does a chain with the blue block at
				// 2,6 in it.
				game.Run("trace 0,6 1,6", "trace 0,6 1,6 2,6 3,6");
				TestGame.Paint(board, Block.Type.Red, "2,6");
				// Stepping back onto 1,6 drops the link to 2,6, so the chain ends at two blocks
				// and breaks nothing; the block kept from 0,6 must still be in place.
				game.Run("trace 0,6 1,6 2,6 1,6", "wait 1");
				Assert.Equal(0, Score(board));
				Assert.Equal(0, board.stageJudge.Moves.Count);
				Assert.Same(block, board.Map[6, 0].Block);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void AWellLinksOnlyAlongItsAxis()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 8);
				Assert.Equal(Panel.Special.Restrict2, board.Map[3, 3].Panel.SpecialType);
				TestGame.Paint(board, Block.Type.Red, "3,2", "3,3", "3,4");
				game.Run("trace 3,2 3,3 3,4");
				Assert.Equal(0, Score(board));
				TestGame.Paint(board, Block.Type.Red, "2,3", "4,2");
				// Column 3 is odd, so 2,3 and 4,2 lie on opposite sides of 3,3 along one diagonal.
				// The well accepts this line and the chain scores 60, whereas the vertical line
				// above was refused.
				game.Run("trace 2,3 3,3 4,2");
				Assert.Equal(60, Score(board));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void BlocksSlideDiagonallyToFillCellsUnderAHole()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 2);
				TestGame.Paint(board, Block.Type.Red, "3,4", "3,5", "3,6");
				game.Run("trace 3,4 3,5 3,6", "wait 4");
				foreach (Cell c in board.Map)
				{
					// Stage 2 has cells whose panel is Empty. A block must sit exactly where the
					// panel is not Empty, so the cells under a hole were filled from the side and
					// no block went into a hole.
					Assert.Equal(c.Panel.PanelType == Panel.Type.Empty, c.Block == null);
					if (c.Block != null) Assert.Equal(Vector3.zero, c.Block.transform.localPosition);
				}
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void FourLinkedLeaveALineAlongTheLastLinkThatClearsItWhenBroken()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 1);
				TestGame.Paint(board, Block.Type.Red, "0,6", "1,6", "2,6", "3,6");
				game.Run("trace 0,6 1,6 2,6 3,6", "wait 3");
				Assert.Equal(100, Score(board));
				Assert.Equal(2, board.Map[6, 3].Block.slash);
				// The right-up line through (3,6): (2,6) (3,6) (4,5) (5,5) (6,4), 100 points a block.
				TestGame.Paint(board, board.Map[6, 3].Block.BlockType, "3,4", "3,5");
				game.Run("trace 3,4 3,5 3,6");
				// The total is 100 from the first chain, 60 from this three-chain and 500 from the
				// five cells of the line that slash 2 left on 3,6.
				Assert.Equal(100 + 60 + 500, Score(board));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void TenLinkedLeaveARingThatBreaksEveryBlockOfItsColour()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 1);
				foreach (Cell c in board.Map) TestGame.Paint(board, c.Index.y >= 5 ? Block.Type.Red : Block.Type.Blue, c.Index.x + "," + c.Index.y);
				// Rows 5 and 6 are red, so this path along row 6 and back along row 5 links ten
				// blocks: 10 + 20 + ... + 100 = 550.
				game.Run("trace 0,6 1,6 2,6 3,6 4,6 5,6 6,6 6,5 5,5 4,5", "wait 3");
				Assert.Equal(550, Score(board));
				var ring = board.Map.Cast<Cell>().Single(c => c.Block.slash == 4);
				Assert.Equal(Block.Type.Red, ring.Block.BlockType);
				foreach (Cell c in board.Map) if (c != ring) TestGame.Paint(board, Block.Type.Blue, c.Index.x + "," + c.Index.y);
				var around = new[] { ring.Index.y - 1, ring.Index.y - 2 }.Select(y => ring.Index.x + "," + y).ToArray();
				TestGame.Paint(board, Block.Type.Red, around.Concat(new[] { "0,0", "6,0" }).ToArray());
				game.Run("trace " + ring.Index.x + "," + ring.Index.y + " " + string.Join(" ", around));
				// Five red blocks are on the board: the ring, the two cells above it, 0,0 and 6,0.
				// The score gains 10 plus 100 for each of them.
				Assert.Equal(550 + 10 + 5 * 100, Score(board));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void APanelLosesALayerUnderEachBreakAndCountsWhenGone()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 4);
				Assert.Equal(9, board.stageJudge.Panel.Origin);
				TestGame.Paint(board, Block.Type.Red, "3,2", "3,3", "3,4");
				game.Run("trace 3,2 3,3 3,4", "wait 3");
				// After one break, the panels of two of the three cells are gone, while the panel
				// at 3,3 keeps one of its two layers; the second break below clears it.
				Assert.Equal(2, board.stageJudge.Panel.Count);
				Assert.Equal(1, board.Map[3, 3].Panel.HitPoint);
				TestGame.Paint(board, Block.Type.Red, "3,2", "3,3", "3,4");
				game.Run("trace 3,2 3,3 3,4", "wait 3");
				Assert.Equal(3, board.stageJudge.Panel.Count);
				Assert.Equal(Panel.Type.None, board.Map[3, 3].Panel.PanelType);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ABombBesideABreakIsDefusedAndOneLeftAloneExplodesCostingMoves()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 3);
				TestGame.Paint(board, Block.Type.Red, "0,1", "0,2", "0,3");
				game.Run("trace 0,1 0,2 0,3", "wait 3");
				Assert.Equal(2, Cells(board, Block.Type.Bomb).Length);
				for (int move = 0; move < 2; move++)
				{
					TestGame.Paint(board, Block.Type.Red, "4,6", "5,6", "6,6");
					game.Run("trace 4,6 5,6 6,6", "wait 3");
				}
				Assert.Equal(2, Cells(board, Block.Type.Bomb).Single().Block.hitPoint);
				// 17 / 10 is integer division and gives 1, so the expected count is the three
				// moves played plus one.
				Assert.Equal(3 + 17 / 10, board.stageJudge.Moves.Count);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ASatelliteLosesOneHitPointATurnAndLeavesAtNone()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 6);
				TestGame.Paint(board, Block.Type.Red, "2,2", "2,3", "2,4");
				game.Run("trace 2,2 2,3 2,4", "wait 3");
				var satellites = Cells(board, Block.Type.Satelite);
				Assert.Equal(new[] { 1, 3 }, satellites.Select(c => c.Block.hitPoint));
				Assert.Equal(new[] { 3, 5 }, satellites.Select(c => c.Index.x));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void MouldBesideABreakTurnsBackAndNoneSpreadsThatTurn()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 10);
				TestGame.Paint(board, Block.Type.Red, "0,1", "0,2", "0,3");
				game.Run("trace 0,1 0,2 0,3", "wait 3");
				Assert.Equal(board.Map[1, 5], Cells(board, Block.Type.Increase).Single());
				TestGame.Paint(board, Block.Type.Red, "0,4", "0,5", "0,6");
				game.Run("trace 0,4 0,5 0,6", "wait 3");
				// After the first break only one Increase block was left, at 5,1. This move, far
				// from it in column 0, lets it spread to two.
				Assert.Equal(2, Cells(board, Block.Type.Increase).Length);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ATrappedAlienReachingTheBottomIsFreedForTheGoal()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 9);
				Assert.Equal(2, board.stageJudge.ClearBlock.Origin);
				for (int move = 0; move < 2; move++)
				{
					TestGame.Paint(board, Block.Type.Red, "2,4", "2,5", "2,6");
					game.Run("trace 2,4 2,5 2,6", "wait 3");
				}
				// The goal is two clear-blocks. Two moves down column 2 count one of them and
				// leave a single Oct on the board.
				Assert.Equal(1, board.stageJudge.ClearBlock.Count);
				Assert.Single(Cells(board, Block.Type.Oct));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void TheEndlessClockRunsBetweenMovesFromTheFirstChain()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, -1);
				game.Run("wait 3");
				Assert.Equal(0, board.stageJudge.Moves.Count);
				TestGame.Paint(board, Block.Type.Red, "0,6", "1,6", "2,6");
				game.Run("trace 0,6 1,6 2,6", "wait 2");
				int used = board.stageJudge.Moves.Count;
				game.Run("wait 5");
				// Five seconds add about five to the count, one per second, with one either way
				// for frame timing.
				Assert.InRange(board.stageJudge.Moves.Count, used + 4, used + 6);
				// While the app is away, the clock stands still.
				used = board.stageJudge.Moves.Count;
				game.Run("pause", "wait 5", "resume");
				Assert.Equal(used, board.stageJudge.Moves.Count);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void WhenNoColourHasThreeBlocksTheGameEndsAndTakesNoMoreTraces()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 1);
				foreach (Cell c in board.Map) TestGame.Paint(board, Block.Type.Invince, c.Index.x + "," + c.Index.y);
				// With every cell Invince, no colour has three blocks, and one second after a
				// one-cell trace the game is over.
				game.Run("trace 0,0", "wait 1");
				Assert.True(board.GameOverFlg);
				TestGame.Paint(board, Block.Type.Red, "0,6", "1,6", "2,6");
				game.Run("trace 0,6 1,6 2,6", "wait 1");
				Assert.Equal(0, Score(board));
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
