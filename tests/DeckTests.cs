/*
 * Each test reaches the deck dialog by tapping the UFO on the stage select, then checks it through
 * the screen dump, the saved deck and the server log. Open seeds save data in a first game, whose
 * stage-select callback adds and releases the reached stage. It then disposes that game and boots
 * a second one on the same data folder, so the owned aliens are read as the scene opens. The saved
 * deck starts as aliens 1, 2 and 3, as the removal test shows.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class DeckTests
	{
		/// <summary>A player who has reached stage `reached`, whose stage select gave the aliens reached as it started, comes
		/// back: the deck reads the owned aliens as the scene opens.</summary>
		static TestGame Open(int reached)
		{
			string dataFolder;
			// The first game is disposed before the second opens its data folder; only the folder
			// path carries over.
			using (var first = new TestGame())
			{
				first.OpenStageSelect(() =>
				{
					TestGame.AddStage(reached);
					MainDatabaseController.Stage.ReleaseStage(reached, reached);
				});
				dataFolder = first.DataFolder;
			}
			var game = new TestGame(dataFolder);
			game.OpenStageSelect();
			return game;
		}

		/// <summary>The master ids of the saved deck's slots 1..3 (0: empty).</summary>
		static int[] SavedDeck()
		{
			// The data is loaded before reading, so the deck returned is the one the game has just
			// saved.
			MainDatabaseController.Character.Load();
			return MainDatabaseController.Character.LoadCharacterFromDeck().Select(alien => alien == null ? 0 : alien.master.Id.Value).ToArray();
		}

		[Fact]
		public void TheUfoOpensTheDeckWithTheOwnedAliensAndTheTutorialShowsOnlyTheFirstTime()
		{
			using (var game = Open(62))
			{
				string screen = game.Run("tap UFO", "wait 2", "show");
				Assert.Contains("Slot 2\n      Drag Alien [chara_icon_2]", screen);
				Assert.Contains("Deck Alien(Clone) 4\n          Alien [chara_5]\n          Name \"ピコ\"\n"
					+ "          Description \"[スキル]\\n手数を1つふやす。\\n\\n[回復ゲージ]\\nとても溜まりやすい\"", screen);
				// For a player at stage 62, clones numbered up to 4 exist but none numbered 5.
				Assert.DoesNotContain("Deck Alien(Clone) 5", screen);
				Assert.Contains("Deck Tutorial Dialog", screen);

				// Here the tutorial is closed, the deck is closed and then opened again, and this
				// time no tutorial appears.
				screen = game.Run("tap Deck Tutorial Dialog/Close Button", "wait 2", "tap Back Filter/Close Button", "tap UFO", "wait 2", "show");
				Assert.Contains("Slot 2\n", screen);
				Assert.DoesNotContain("Deck Tutorial Dialog", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void WithFewerThanFourAliensTheNoticeShowsInstead()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				string screen = game.Run("tap UFO", "wait 2", "show");
				Assert.Contains("Not Deck Select Dialog", screen);
				Assert.DoesNotContain("Slot 1", screen);
				Assert.DoesNotContain("Deck Alien(Clone)", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void DraggingAnAlienOntoASlotOrASlotOntoAnAlienPutsItInTheDeckAndTheUfo()
		{
			using (var game = Open(62))
			{
				string screen = game.Run("tap UFO", "wait 1", "drag \"Deck Alien(Clone) 3/Drag Alien\" \"Slot 2\"", "show");
				// Clone 3 holds alien 4, so the deck 1, 2, 3 becomes 1, 4, 3, and the UFO's centre
				// icon follows.
				Assert.Equal(new[] { 1, 4, 3 }, SavedDeck());
				Assert.Contains("UFO <Deck UFO Start>\n    Left [chara_icon_1]\n    Center [chara_icon_4]\n    Right [chara_icon_3]", screen);

				game.Run("drag \"Slot 1/Drag Alien\" \"Deck Alien(Clone) 4\"");
				// Clone 4 is alien 5 (chara_5 in the dump), so slot 1 becomes 5.
				Assert.Equal(new[] { 5, 4, 3 }, SavedDeck());
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void DraggingASlotOntoTheRemoveZoneEmptiesIt()
		{
			using (var game = Open(62))
			{
				string screen = game.Run("tap UFO", "wait 1", "drag \"Slot 3/Drag Alien\" \"Remove Zone\"", "show");
				Assert.Equal(new[] { 1, 2, 0 }, SavedDeck());
				Assert.Contains("Right [chara_icon_empty]", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ClosingSendsTheDeckAndReturnsToTheStageSelectOrTheStartDialog()
		{
			using (var game = Open(62))
			{
				game.Run("tap UFO", "wait 1", "drag \"Deck Alien(Clone) 3/Drag Alien\" \"Slot 2\"", "tap Back Filter/Close Button", "wait 2");
				// Closing sends slots 1 to 3 as int01 to int03, carrying the saved deck's values
				// 1, 4 and 3.
				Assert.Contains(game.Host.Server.Log, l => l.Contains("/rest/user/updateInt01 ") && l.EndsWith(" int01=1"));
				Assert.Contains(game.Host.Server.Log, l => l.Contains("/rest/user/updateInt02 ") && l.EndsWith(" int02=4"));
				Assert.Contains(game.Host.Server.Log, l => l.Contains("/rest/user/updateInt03 ") && l.EndsWith(" int03=3"));
				string after = game.Run("show");
				Assert.DoesNotContain("Slot 1", after);
				Assert.DoesNotContain("Deck Alien(Clone)", after);
				Assert.Contains("Center [chara_icon_4]", after);

				// The same deck opens from the start dialog's Deck Button, and closing it there
				// returns to the start dialog.
				string screen = game.Run("tap Stage 1", "wait 1", "tap Start Dialog/Deck Button", "wait 1", "show");
				Assert.Contains("Slot 1\n", screen);
				screen = game.Run("tap Back Filter/Close Button", "wait 2", "show");
				Assert.Contains("  Start Dialog <Start Dialog Open>\n", screen);
				Assert.DoesNotContain("Slot 1", screen);
				Assert.Equal("Deck UFO End 2", Host.Find("UFO").GetComponent<Animator>().runtimeAnimatorController.name);
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
