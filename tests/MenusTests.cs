/*
 * Check the menus reached from the stage select by driving TestGame and reading the saved user,
 * the saved tables, PlayerPrefs and the shown screen. Tests seed state either in the callback
 * given to OpenStageSelect or right after it, and read results back through TestGame.SavedUser or
 * through Text. Tests that need a second start dispose the first host and build a new TestGame on
 * the same DataFolder, so the saved data and preferences carry over. Most of them first close the
 * login bonus dialog that opens over the stage select.
 */
using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenusTests
	{

		/// <summary>
		/// Host.Find takes a slash-separated path such as "Prize Dialog/Count". The label text
		/// comes back exactly as shown, so callers parse or strip it themselves.
		/// </summary>
		static string Text(string path) { return Host.Find(path).GetComponent<UILabel>().text; }


		/// <summary>
		/// On the first day the bonus gives one star, so Money is 1, and BonusDatetime is set to
		/// today. A second start on the same DataFolder that day shows no dialog, leaves Money and
		/// TotalLoginSave at 1, and leaves the roulette bonus flag false.
		/// </summary>
		[Fact]
		public void TheFirstStartOfADayGivesTheLoginBonusAndASecondStartTheSameDayNothing()
		{
			using (var game = new TestGame())
			{
				string screen = game.OpenStageSelect();
				Assert.Contains("Total \"通算ログイン1日目\"", screen);
				Assert.Contains("Continuous \"連続ログイン1日目\"", screen);
				Assert.Contains("Stars \"レインボースターを1個ゲットしました！\"", screen);
				Assert.Contains("Day 1 [frame_loginbonus_red]", screen);
				// The open dialog shows one bonus effect at a time.
				Assert.Single(Host.Find("Login Bonus").GetComponentsInChildren<Twinkle>());
				Assert.Equal(1, TestGame.SavedUser().Money);
				Assert.Equal(DateTime.Today, TestGame.SavedUser().BonusDatetime);
				Assert.True(RouletteManager.RouletteBonusFlag);
				game.Run("tap Login Bonus Dialog/Close Button");
				Assert.DoesNotContain("Login Bonus Dialog", game.Run("wait 2", "show"));
				// The first host is disposed before the second TestGame is built on the same
				// DataFolder, so the second start reads what the first one saved.
				game.Host.Dispose();
				using (var second = new TestGame(game.DataFolder))
				{
					Assert.DoesNotContain("Login Bonus Dialog", second.OpenStageSelect());
					Assert.Equal(1, TestGame.SavedUser().Money);
					Assert.Equal(1, PlayerPrefs.GetInt("TotalLoginSave"));
					Assert.False(RouletteManager.RouletteBonusFlag);
					Assert.Empty(Engine.Errors);
				}
			}
		}

		/// <summary>
		/// The callback runs before the bonus check. A BonusDatetime of yesterday with both
		/// counters at 6 makes today day 7, worth 5 stars, so Money is 5. The second start has a
		/// BonusDatetime three days back: the total still rises to 8, but the continuous count
		/// restarts at 1, and one star brings Money to 6.
		/// </summary>
		[Fact]
		public void TheSeventhDayInARowGivesFiveStarsAndAMissedDayStartsTheRowAgain()
		{
			using (var game = new TestGame())
			{
				string screen = game.OpenStageSelect(() =>
				{
					MainDatabaseController.User.Table[0].BonusDatetime = DateTime.Today.AddDays(-1);
					PlayerPrefs.SetInt("ContinuousLoginSave", 6);
					PlayerPrefs.SetInt("TotalLoginSave", 6);
				});
				Assert.Contains("Continuous \"連続ログイン7日目\"", screen);
				Assert.Contains("Stars \"レインボースターを5個ゲットしました！\"", screen);
				Assert.Contains("Day 7 [frame_loginbonus_red]", screen);
				Assert.Equal(5, TestGame.SavedUser().Money);
				game.Host.Dispose();
				using (var second = new TestGame(game.DataFolder))
				{
					screen = second.OpenStageSelect(() => MainDatabaseController.User.Table[0].BonusDatetime = DateTime.Today.AddDays(-3));
					Assert.Contains("Total \"通算ログイン8日目\"", screen);
					Assert.Contains("Continuous \"連続ログイン1日目\"", screen);
					Assert.Equal(6, TestGame.SavedUser().Money);
					Assert.Empty(Engine.Errors);
				}
			}
		}

		/// <summary>
		/// The expected balances come from the prize actually drawn, read from the icon's sprite
		/// name and the count label. For example, a coin prize of 3 turns Money 1 into 4 and leaves
		/// Stamina alone. The type 5 history entry holds int01 1 for coin and 2 otherwise, with
		/// int02 the count. After taking the prize, the roulette window and its button are gone, so
		/// only one spin is offered.
		/// </summary>
		[Fact]
		public void TheRouletteSpinsOnceAndItsPrizeGoesToTheUserAndTheServer()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				var before = TestGame.SavedUser();
				game.Run("tap Login Bonus Dialog/Close Button", "tap Roulette Button", "tap Spin Button", "wait 3");
				// The board was still falling in: that spin tap did nothing.
				Assert.Contains("Balloon\n        Label \"タップ！\"", game.Run("show"));
				game.Run("tap Spin Button", "wait 15");
				string prize = Host.Find("Prize Dialog/Icon").GetComponent<UISprite>().spriteName;
				// Substring(1) drops the label's first character before the number is parsed.
				int count = int.Parse(Text("Prize Dialog/Count").Substring(1));

				// Without Twitter the tweet only shows its error.
				game.Run("tap Roulette Tweet Button");
				Assert.Equal("インストールしてないよ！", Text("Tweet Error Dialog/Message"));
				Assert.NotNull(Host.Find("Prize Dialog"));

				game.Run("tap Take Button", "tap OK Button", "wait 2");
				var after = TestGame.SavedUser();
				Assert.Equal(prize == "coin" ? before.Money + count : before.Money, after.Money);
				Assert.Equal(prize == "life" ? before.Stamina + count : before.Stamina, after.Stamina);
				Assert.Contains(game.Host.Server.Log, l => l.Contains("/history/insertCommonHistory type=5 ")
					&& l.Contains(" int01=" + (prize == "coin" ? 1 : 2) + " int02=" + count + " "));
				string screen = game.Run("show");
				Assert.DoesNotContain("Roulette Window", screen);
				Assert.DoesNotContain("Roulette Button", screen);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ATweetOfThePrizeEarnsASecondSpinWhosePrizeIsTheOneGiven()
		{
			using (var game = new TestGame(null, o => o.Apps = new[] { "twitter" }))
			{
				game.OpenStageSelect();
				var before = TestGame.SavedUser();
				game.Run("tap Login Bonus Dialog/Close Button", "tap Roulette Button", "wait 3", "tap Spin Button", "wait 15",
					"tap Roulette Tweet Button", "wait 2");
				Assert.Contains(Device.Opened, url => url.StartsWith("twitter://post?message="));
				Assert.Null(Host.Find("Prize Dialog"));
				Assert.Equal(before.Money, TestGame.SavedUser().Money);
				Assert.Equal(before.Stamina, TestGame.SavedUser().Stamina);

				game.Run("wait 2", "tap Spin Button", "wait 15");
				Assert.Null(Host.Find("Prize Dialog"));
				string prize = Host.Find("Got Item Dialog/Icon").GetComponent<UISprite>().spriteName;
				int count = int.Parse(Text("Got Item Dialog/Count").Substring(1));
				game.Run("tap OK Button", "wait 2");
				Assert.Equal(prize == "coin" ? before.Money + count : before.Money, TestGame.SavedUser().Money);
				Assert.Equal(prize == "life" ? before.Stamina + count : before.Stamina, TestGame.SavedUser().Stamina);
				Assert.Single(game.Host.Server.Log, l => l.Contains("/history/insertCommonHistory type=5 "));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// Five cleared stages complete the first progress achievement (5/5), while the next one
		/// (5/10) stays open. TotalLoginSave 3 and LoginSecondSave 3600 are set before the dialog
		/// opens. Achievements 1, 30 and 35 are then saved as cleared, 35 with Current 3, and their
		/// rewards add 3 stars and 1 life. Opening the dialog again adds nothing, so each reward is
		/// given once.
		/// </summary>
		[Fact]
		public void TheAchievementsComputeProgressGiveTheReachedRewardsOnceAndListThem()
		{
			using (var game = new TestGame())
			{
				// Stages 1 to 5 cleared; the endless stage never played.
				game.OpenStageSelect(() =>
				{
					// Stage 1 is cleared without a release; every later stage is released before
					// TestGame.Clear marks it.
					for (int stage = 1; stage <= 5; stage++)
					{
						if (stage > 1) MainDatabaseController.Stage.ReleaseStage(stage, stage);
						TestGame.Clear(stage, 1);
					}
				});
				game.Run("tap Login Bonus Dialog/Close Button");
				// Three login days and an hour of play.
				PlayerPrefs.SetInt("TotalLoginSave", 3);
				PlayerPrefs.SetInt("LoginSecondSave", 3600);
				var before = TestGame.SavedUser();
				string screen = game.Run("tap Achieve Button", "wait 1", "show");
				Assert.Contains("Achieve(Clone)\n        Clear [clear]\n        Content \"ステージ進行度\"\n        Present \"x1\"\n        Current \"5/5\"\n", screen);
				Assert.Contains("Content \"ステージ進行度\"\n        Present \"x1\"\n        Current \"5/10\"\n", screen);
				var saved = new AchieveDao(TestGame.Database).Load();
				// The ids are compared as a sequence in load order, so the check also fixes their
				// order.
				Assert.Equal(new[] { 1, 30, 35 }, saved.Where(a => a.table.Clear == 1).Select(a => a.master.Id.Value));
				Assert.Equal(3, saved.Single(a => a.master.Id == 35).table.Current);
				Assert.Equal(before.Money + 3, TestGame.SavedUser().Money);
				Assert.Equal(before.Stamina + 1, TestGame.SavedUser().Stamina);

				game.Run("tap Achieve Dialog/Close Button", "wait 2", "tap Achieve Button", "wait 1");
				Assert.Equal(before.Money + 3, TestGame.SavedUser().Money);
				Assert.Equal(before.Stamina + 1, TestGame.SavedUser().Stamina);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// Stage 1's ClearCount of 10 reaches the clear-count row, which starts out of view. One
		/// drag from a row to the close button scrolls it in. Ten drags one way stop at the last
		/// row, whose goal reads 0/20000, and twenty drags the other way stop at the first progress
		/// row.
		/// </summary>
		[Fact]
		public void ADragOnTheAchievementsBringsAReachedOneBelowTheFirstEightRowsIntoView()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				// Ten clears: the thirteenth row is reached.
				var stage = MainDatabaseController.Stage.LoadStageFromStageId(1);
				stage.table.ClearCount = 10;
				// Update writes the changed row back, so the dialog opened next counts 10 clears.
				MainDatabaseController.Stage.Update(stage);
				string reached = "Clear [clear]\n        Content \"クリア回数\"\n        Present \"x1\"\n        Current \"10/10\"\n";
				Assert.DoesNotContain(reached, game.Run("tap Login Bonus Dialog/Close Button", "tap Achieve Button", "wait 1", "show"));
				Assert.Contains(reached, game.Run("drag Achieve(Clone) \"Achieve Dialog/Close Button\"", "show"));
				// Dragging on past either end leaves that end's row in view.
				Assert.Contains("Current \"0/20000\"", game.Run(Enumerable.Repeat("drag \"Achieve Dialog\" \"Achieve Dialog/Close Button\"", 10).Append("show").ToArray()));
				Assert.Contains("Content \"ステージ進行度\"", game.Run(Enumerable.Repeat("drag Achieve(Clone) \"Achieve Dialog\"", 20).Append("show").ToArray()));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// One clear and LoginSecondSave 7200 show as a clear count of 1 and a play time of 2 (7200
		/// / 3600). The lines are checked as one block, so their order is part of the expectation.
		/// Releasing ids 2 to 11 and reloading the character table raises the alien count from 1 to
		/// 11 on the next open.
		/// </summary>
		[Fact]
		public void TheStatusShowsThePlayersSevenFigures()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect(() =>
				{
					TestGame.Clear(1, 2);
					PlayerPrefs.SetInt("LoginSecondSave", 7200);
				});
				// The second tap, on the open dialog's button, does nothing.
				string screen = game.Run("tap Status Button", "tap Status Button", "wait 1", "show");
				Assert.Contains("Status Dialog <Status Dialog Open>\n    Close Button\n    Level \"1\"\n    Stars \"2個\"\n    Fragments \"0個\"\n    Aliens \"1体\"\n"
					+ "    Clears \"1回\"\n    Game Overs \"0回\"\n    Play Time \"2時間\"\n", screen);
				// With every alien owned, all of them count.
				for (int id = 2; id <= 11; id++) MainDatabaseController.Character.ReleaseCharacter(id);
				// The table is reloaded after the releases so that the next status open counts the
				// new aliens.
				MainDatabaseController.Character.Load();
				Assert.Contains("Aliens \"11体\"", game.Run("tap Status Dialog/Close Button", "wait 2", "tap Status Button", "wait 1", "show"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// After Clear(1, 2), SetInitialize leaves Level at 1 with no dialog. After Clear(1, 3),
		/// the next check reaches level 2: it shows the dialog, saves Level 2 and the level row's
		/// Clear as 1, and brings Money to 2, the login star plus one. A third check after closing
		/// keeps Level 2, so the rise happens only once.
		/// </summary>
		[Fact]
		public void ReachingALevelsStarsRaisesTheLevelOnceWithItsStarAndDialog()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				game.Run("tap Login Bonus Dialog/Close Button");
				var level = Host.Find("Level").GetComponent<LevelManager>();
				TestGame.Clear(1, 2);
				// The result screen's stars check the level.
				level.SetInitialize();
				Assert.Equal(1, TestGame.SavedUser().Level);
				Assert.Null(Host.Find("Level Up Dialog"));

				TestGame.Clear(1, 3);
				level.SetInitialize();
				Assert.Equal("レベル2に上がりました！", Text("Level Up Dialog/Message"));
				Assert.Equal(2, TestGame.SavedUser().Level);
				Assert.Equal(2, TestGame.SavedUser().Money);
				Assert.Equal(1, new LevelDao(TestGame.Database).Load()[0].table.Clear);
				game.Run("tap Level Up Dialog/Close Button", "wait 2");
				level.SetInitialize();
				Assert.Equal(2, TestGame.SavedUser().Level);
				Assert.Contains("Level \"2\"", game.Run("tap Status Button", "show"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// The talk line must equal one of the chat table's contents. Tapping the balloon scales it
		/// to zero and stops its Animator; the next Talk tap turns the Animator on again.
		/// </summary>
		[Fact]
		public void TheTalkButtonSaysAChatLineFromTheDatabaseAndATapClosesTheBalloon()
		{
			using (var game = new TestGame())
			{
				Assert.Contains("\\n最初のステージをタップしてみてね！\"", game.OpenStageSelect());
				game.Run("tap Login Bonus Dialog/Close Button", "tap Talk Button");
				Assert.Contains(Text("Chat"), MainDatabaseController.Chat.Table.Select(c => c.master.Content));
				var balloon = Host.Find("Talk/Balloon");
				game.Run("tap Talk/Balloon", "wait 1");
				Assert.Equal(Vector3.zero, balloon.transform.localScale);
				Assert.False(balloon.GetComponent<Animator>().enabled);
				game.Run("tap Talk Button");
				Assert.True(balloon.GetComponent<Animator>().enabled);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// The first Sound tap mutes and shows its balloon message. An Option tap one second later
		/// leaves the switches open, but one after a further 1.5 seconds closes them. The mute
		/// survives a restart on the same DataFolder: the switch shows its off sprite, and a
		/// 60-point move on stage 7 plays no sound.
		/// </summary>
		[Fact]
		public void TheOptionsOpenAndCloseAndTheSoundSwitchIsKept()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				string screen = game.Run("tap Login Bonus Dialog/Close Button", "tap Option Button", "show");
				Assert.Contains("Sound Switch [bt_bgm] <Sound Switch Open>\n  Language Switch [bt_language] <Language Switch Open>\n  Life Notice Switch [bt_life_notice]", screen);
				Assert.DoesNotContain("Option Balloon", screen);
				game.Run("tap Sound Switch");
				Assert.True(SoundManager.Mute);
				Assert.Equal("サウンドを\nオフにしました", Text("Option Balloon/Label"));
				// A second tap within the cool time does nothing.
				game.Run("tap Option Button", "wait 1");
				Assert.NotNull(Host.Find("Sound Switch"));
				game.Run("tap Option Button", "wait 1.5");
				Assert.Null(Host.Find("Sound Switch"));
				game.Host.Dispose();
				using (var second = new TestGame(game.DataFolder))
				{
					second.OpenStageSelect();
					Assert.True(SoundManager.Mute);
					Assert.Contains("Sound Switch [bt_bgm_off]", second.Run("tap Option Button", "show"));
					// With the sound off, a chain plays none.
					second.Run("stage 7", "wait 3");
					second.PlayAMove(TestGame.Board());
					Assert.Equal(60, TestGame.Board().stageJudge.Score.Count);
					Assert.Empty(AudioSource.Played);
					Assert.Empty(Engine.Errors);
				}
			}
		}

		/// <summary>
		/// Switching to language 2 takes alien names, skill texts and chat lines from the other
		/// database. The stage select is rebuilt: the old object reads as destroyed while a new one
		/// is found. The Talk line then comes from the switched chat table, and the loading flag is
		/// cleared.
		/// </summary>
		[Fact]
		public void SwitchingTheLanguageTakesTheOtherDatabasesTextsAndReloadsTheStageSelect()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				var stageSelect = Host.Find("StageSelect");
				game.Run("tap Login Bonus Dialog/Close Button", "tap Option Button", "tap Language Switch", "wait 5");
				Assert.Equal(2, LanguageManager.Language);
				Assert.Equal("Pobo", new CharacterDao(TestGame.Database).Load()[0].master.Name);
				Assert.Equal("Breaks one random block.", new CharacterDao(TestGame.Database).Load()[0].skill.Description);
				Assert.Equal("Let's make a long chain today!", MainDatabaseController.Chat.Table[0].master.Content);
				// The == comparison goes through UnityEngine.Object's equality, which reports a
				// destroyed object as null even though the reference itself is still set.
				Assert.True(stageSelect == null);
				Assert.NotNull(Host.Find("StageSelect"));
				game.Run("tap Talk Button");
				Assert.Contains(Text("Chat"), new ChatDao(TestGame.Database).Load().Select(c => c.master.Content));
				Assert.False(LanguageSwitch.loadingFlg);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// With Stamina 3 and a use just now, pausing schedules one notice due 1,190,000 to
		/// 1,200,000 ms ahead, about twenty minutes, with ten seconds of slack for the test run.
		/// Resuming removes it. Switching the notice off sends the OFF tag, and a later pause
		/// schedules nothing; switching it on again sends ON.
		/// </summary>
		[Fact]
		public void LeavingWithLivesMissingSchedulesTheLivesFullNoticeUnlessItIsSwitchedOff()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				var user = MainDatabaseController.User.Table[0];
				user.Stamina = 3;
				user.StaminaUseDatetime = DateTime.Now;
				game.Run("tap Login Bonus Dialog/Close Button", "wait 1", "pause");
				var notice = Device.Notifications.Single();
				Assert.StartsWith("体力が全回復したよ♪", notice.Text);
				// When is in Unix milliseconds, the same unit that ToUnixTimeMilliseconds returns,
				// so the difference is the delay in ms.
				long due = notice.When - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				Assert.InRange(due, 1190000, 1200000);
				game.Run("resume");
				Assert.Empty(Device.Notifications);

				game.Run("tap Option Button", "tap Life Notice Switch");
				Assert.False(LifeSwitch.LifeNoticeSave);
				Assert.Equal("SetTag PushNotification OFF", GrowthPush.Records.Last());
				Assert.Contains("Option Balloon <Option Balloon>\n    Label \"ライフ通知を\\nオフにしました\"", game.Run("wait 0.5", "show"));
				game.Run("pause");
				Assert.Empty(Device.Notifications);
				game.Run("resume", "tap Life Notice Switch");
				Assert.Equal("SetTag PushNotification ON", GrowthPush.Records.Last());
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// Escape in the library removes it and sets SceneManager back to the stage select.
		/// </summary>
		[Fact]
		public void TheBackKeyInTheLibraryGoesBackToTheStageSelect()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				game.Run("tap Login Bonus Dialog/Close Button", "tap Library Button", "wait 3", "key escape", "wait 3");
				Assert.Null(Host.Find("Library"));
				Assert.Equal(Scene.StageSelect, SceneManager.CurrentScene);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// The library lists 11 alien rows, and the first, owned one shows every field. The fourth
		/// row, tapped as index 3 and numbered No.4, shows ??? for name, planet and skill, and its
		/// description holds how it is obtained.
		/// </summary>
		[Fact]
		public void TheLibraryListsTheAliensShowsAnOwnedOneWholeAndGoesBack()
		{
			using (var game = new TestGame())
			{
				game.OpenStageSelect();
				string screen = game.Run("tap Login Bonus Dialog/Close Button", "tap Library Button", "wait 3", "show");
				Assert.Equal(11, screen.Split('\n').Count(l => l.Contains("Alien(Clone)")));
				Assert.Contains("Picture [chara_1]\n  Planet Picture [wakusei_1]\n  Number \"No.1\"\n  Name \"ポボ\"\n  Planet \"ウミ星\"\n"
					+ "  Mind \"のんびり\"\n  Sex \"オス\"\n  Skill \"ランダムにブロックを1つこわす。\"\n  Description \"あたたかい水とお昼寝が好き。\"\n", screen);
				// An alien not owned keeps its name and skill hidden.
				screen = game.Run("tap Alien(Clone) 3", "show");
				Assert.Contains("Number \"No.4\"\n  Name \"???\"\n  Planet \"???\"\n  Mind \"せっかち\"\n  Sex \"オス\"\n  Skill \"???\"\n"
					+ "  Description \"入手条件： ステージ46に到達\"\n", screen);
				game.Run("tap Back Button", "wait 3");
				Assert.Null(Host.Find("Library"));
				Assert.NotNull(Host.Find("StageSelect"));
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
