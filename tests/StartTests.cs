/*
 * Checks the boot path on a fresh or a reused data folder. The first run creates the user, calls
 * user/register and stores the generated id in GenerateId.txt; later runs on the same folder log
 * in with that id and count the login. A different server address, a raised database version and
 * another country are each set through the Options callback. Tests that reuse a folder dispose the
 * first Host before building the second game.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstRunMakesTheUserAndReleasesStagesAndASecondRunLogsTheSameUserIn()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3");
				Assert.True(SceneManager.ExistScene(Scene.Title));
				Assert.Equal(1, MainDatabaseController.User.Table.Single().LoginCount);
				// Only stage rows with an Id count as stored; the first run leaves rows for stage
				// -1 and stage 1.
				Assert.Equal(new int?[] { -1, 1 }, MainDatabaseController.Stage.Table.Where(s => s.table.Id != null).Select(s => s.table.StageId).OrderBy(i => i));
				// The first host is stopped before the second game opens the same folder; the
				// outer using calls Dispose again at its end.
				game.Host.Dispose();
				using (var second = new TestGame(game.DataFolder))
				{
					second.Run("wait 3");
					Assert.Equal(2, MainDatabaseController.User.Table.Single().LoginCount);
					Assert.Empty(Engine.Errors);
				}
			}
		}

		[Fact]
		public void TheFirstRunRegistersAndLaterRunsLogInWithTheStoredId()
		{
			string id;
			using (var game = new TestGame())
			{
				game.Run("wait 3");
				id = File.ReadAllText(Path.Combine(game.DataFolder, "GenerateId.txt"));
				Assert.Equal(1, game.Requests("user/register"));
				// The login request carries the id read back from GenerateId.txt.
				Assert.Contains(game.Host.Server.Log, l => l.Contains("/rest/user/login generateId=" + id));
				Assert.Equal(1, game.Requests("history/updateUserDailyHistory"));
				game.Host.Dispose();
				using (var second = new TestGame(game.DataFolder))
				{
					second.Run("wait 3");
					Assert.Equal(0, second.Requests("user/register"));
					Assert.Contains(second.Host.Server.Log, l => l.Contains("/rest/user/login generateId=" + id));
				}
			}
		}

		[Fact]
		public void WithTheServerDownTheGameStillStarts()
		{
			using (var game = new TestGame(null, o => o.Server = "http://127.0.0.1:9/"))
			{
				game.Run("wait 3");
				Assert.True(SceneManager.ExistScene(Scene.Title));
				// With this server address no GenerateId.txt is written, yet the title scene still
				// opens.
				Assert.False(File.Exists(Path.Combine(game.DataFolder, "GenerateId.txt")));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ANewerShippedDatabaseWritesEveryMasterRowUpToItsTotalAndKeepsTheProgress()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3");
				MainDatabaseController.Stage.ReleaseStage(2, 2);
				TestGame.Clear(2, 3);
				game.Host.Dispose();
				// Reopening the folder with DatabaseVersion 12 goes to the Update scene.
				using (var update = new TestGame(game.DataFolder, o => o.DatabaseVersion = 12))
				{
					update.Run("wait 0.3");
					Assert.Equal(Scene.Update, SceneManager.CurrentScene);
					var progress = new List<int[]>();
					// Polls every 0.1 seconds, taking at most 200 samples of "done / total"; each
					// sample must lie between 1 and the total, and the last must equal the total.
					while (SceneManager.CurrentScene == Scene.Update && progress.Count < 200)
					{
						var shown = Regex.Match(update.Run("wait 0.1", "show"), "\"([0-9]+) / ([0-9]+)\"");
						if (shown.Success) progress.Add(new[] { int.Parse(shown.Groups[1].Value), int.Parse(shown.Groups[2].Value) });
					}
					Assert.All(progress, p => Assert.InRange(p[0], 1, p[1]));
					Assert.Equal(progress.Last()[1], progress.Last()[0]);
					update.Run("wait 5");
					Assert.True(SceneManager.ExistScene(Scene.Title));
					// The 3 stars from Clear survive the update, and database.txt now holds 12.
					Assert.Equal(3, MainDatabaseController.Stage.LoadStageFromStageId(2).table.StarCount);
					Assert.Equal("12", File.ReadAllText(Path.Combine(game.DataFolder, "database.txt")));
					Assert.False(File.Exists(Path.Combine(game.DataFolder, "database_jp_origin.bytes")));
					Assert.Empty(Engine.Errors);
				}
			}
		}

		[Fact]
		public void ADeviceOutsideJapanAndTheUsStartsInEnglish()
		{
			using (var game = new TestGame(null, o => o.Country = "FR"))
			{
				game.Run("wait 3");
				Assert.True(SceneManager.ExistScene(Scene.Title));
				// With the country set to FR, the language is English and Utility.Japanese is
				// false.
				Assert.Equal(Language.En, LanguageManager.Language);
				Assert.False(Utility.Japanese);
			}
		}
	}
}
