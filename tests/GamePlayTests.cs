using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The game scene's play around the board: alien skills, picked items, pause, the condition and help dialogs, the tutorial.</summary>
	public class GamePlayTests
	{
		/// <summary>Boots with the aliens 1-5 owned (1, 2, 3 in the deck), opens the stage and returns its board.</summary>
		static CellManager Open(TestGame game, int stage)
		{
			game.Run("wait 3");
			CharacterRelease.StartStageSelect(62);
			game.Run("stage " + stage, "wait 3");
			return ((Cell)Scenes.BoardCell(0, 0)).GetComponentInParent<CellManager>();
		}

		/// <summary>Gives the blocks of a column one colour and traces them from the top.</summary>
		static void TraceColumn(TestGame game, CellManager board, int x)
		{
			for (int y = 0; y < 7; y++) board.Map[y, x].BlockInitialize((int)Block.Type.Red, 1, Block.k.None);
			game.Run("trace " + string.Join(" ", Enumerable.Range(0, 7).Select(y => x + "," + y)), "wait 3");
		}

		/// <summary>The database as saved (read apart from the game's cached tables).</summary>
		static MainDatabaseController Database { get { return Host.Find("MainDatabaseController").GetComponent<MainDatabaseController>(); } }

		static CharacterDto SavedAlien(int id) { return new CharacterDao(Database).Load().Single(alien => alien.master.Id == id); }

		[Fact]
		public void AYesOnAFullGaugePlaysTheCutInAndTheSkillOnTheBoardAndSavesAndSendsTheUse()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 7);
				int score = board.stageJudge.Score.Count;
				string screen = game.Run("tap Skill Slot 1", "wait 1", "show");
				Assert.Contains("UseSkill Dialog\n    Alien [chara_1]\n    Skill Name \"スキル名・ポップ\"", screen);
				screen = game.Run("tap UseSkill Dialog/Yes Button", "show");
				Assert.Contains("Cut In [chara_1]", screen);
				Assert.DoesNotContain("UseSkill Dialog", screen);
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

		[Fact]
		public void AnEmptyGaugeOffersARefillThatNoRefusesAndBreakingBlocksFillsItAgain()
		{
			using (var game = new TestGame())
			{
				var board = Open(game, 7);
				game.Run("tap Skill Slot 1", "wait 1", "tap UseSkill Dialog/Yes Button", "wait 8");
				string screen = game.Run("tap Skill Slot 1", "wait 1", "show");
				Assert.Contains("StaminaEmpty Dialog\n    Rainbow Stars \"0\"", screen);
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
	}
}
