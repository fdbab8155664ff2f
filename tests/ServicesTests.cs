/*
 * Check the game's calls to outside services: billing, ads, Tapjoy, Facebook, Twitter and LINE,
 * Play Games, analytics and push tags. Each test boots to the title, acts there, and reads the
 * records each service class keeps, Device's dialogs, ads and opened URLs, and the test server's
 * log. Device dialogs are answered through the "answer" command.
 */
using System.Linq;
using System.Reflection;
using Cross;
using Cross.Android.Ad;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ServicesTests
	{
		/// <summary>
		/// Single throws unless the user table holds exactly one row.
		/// </summary>
		static int? Money() { return MainDatabaseController.User.Table.Single().Money; }
		/// <summary>
		/// The match needs a line indented by exactly four spaces, so only objects at that depth of
		/// the shown tree count, not a deeper object with the same name.
		/// </summary>
		static bool Shows(TestGame game, string name) { return game.Run("show").Contains("\n    " + name + "\n"); }

		/// <summary>
		/// By default the billing answer is unpaid. The screen shows Purchase Failed and leaves the
		/// busy state, Money is unchanged, and no reflectPurchase is sent.
		/// </summary>
		[Fact]
		public void BuyingStarsIsAnsweredUnpaidAddsNoStarsAndEndsTheBusyState()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3");
				int? before = Money();
				game.Run("tap Buy star1", "wait 1");
				Assert.Contains("purchaseProduct star1", GoogleIAB.Records);
				Assert.True(Shows(game, "Purchase Failed"));
				Assert.False(Shows(game, "Purchasing"));
				Assert.Equal(before, Money());
				Assert.DoesNotContain(game.Host.Server.Log, l => l.Contains("billing/reflectPurchase"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// A paid purchase is sent to the server with productId star5. The server does not confirm
		/// it, so the product is not consumed, no stars are added, no progress dialog remains, and
		/// no Payment event is tracked.
		/// </summary>
		[Fact]
		public void APurchaseTheServerDoesNotConfirmIsNeitherConsumedNorCredited()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3");
				int? before = Money();
				GoogleIAB.TestPaid = true;
				try
				{
					game.Run("tap Buy star5", "wait 1");
				}
				finally
				{
					// TestPaid is static, so the finally resets it even if the run throws, and
					// later tests get the unpaid default.
					GoogleIAB.TestPaid = false;
				}
				Assert.Contains(game.Host.Server.Log, l => l.Contains("billing/reflectPurchase") && l.Contains("productId=star5"));
				Assert.DoesNotContain("consumeProduct star5", GoogleIAB.Records);
				Assert.Equal(before, Money());
				Assert.True(Shows(game, "Purchase Failed"));
				Assert.False(Shows(game, "Purchasing"));
				Assert.DoesNotContain(Device.Dialogs, d => d.Kind == "progress");
				Assert.DoesNotContain("TrackEvent Payment", GrowthPush.Records);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// The ad table load is logged. The banner is loaded with parameters ending in 1 1 and then
		/// reports a load failure, and leaving the title closes it.
		/// </summary>
		[Fact]
		public void TheAdTableFromTheServerDrivesTheBannerAndASceneChangeClosesIt()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3");
				Assert.Contains(game.Host.Server.Log, l => l.Contains("/rest/ad/loadAdTable"));
				Assert.Contains(Device.Ads, a => a.StartsWith("load BannerMediation_") && a.EndsWith(" 1 1"));
				Assert.Contains(Device.Ads, a => a.StartsWith("OnLoadFailure BannerMediation_"));
				game.Run("tap Start Button");
				Assert.Contains(Device.Ads, a => a.StartsWith("OnCloseSuccess BannerMediation_"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// The first run saves the ad table. The second points the server at an address that does
		/// not answer, and the banner still loads with the same 1 1 parameters from the saved
		/// table.
		/// </summary>
		[Fact]
		public void OfflineTheBannerJudgesByTheSavedAdTable()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3");
				game.Host.Dispose();
				using (var offline = new TestGame(game.DataFolder, o => o.Server = "http://127.0.0.1:9/"))
				{
					offline.Run("wait 3");
					Assert.Contains(Device.Ads, a => a.StartsWith("load BannerMediation_") && a.EndsWith(" 1 1"));
					Assert.Empty(Engine.Errors);
				}
			}
		}

		/// <summary>
		/// Tapjoy connect is requested at boot and the title still loads; the offers button
		/// requests offers all the same.
		/// </summary>
		[Fact]
		public void TapjoyConnectFailsAndTheOfferButtonAsksForOffers()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3");
				Assert.Contains("RequestTapjoyConnect", TapjoyPlugin.Records);
				Assert.True(SceneManager.ExistScene(Scene.Title));
				game.Run("tap Offers Button");
				Assert.Contains("ShowOffers", TapjoyPlugin.Records);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// Init records are filtered out, so their count does not matter. The sequence shows Feed
		/// and AppRequest each preceded by its own Login, and the logout tap recording only a
		/// Login. The status stays None, so the button still reads Facebook Login.
		/// </summary>
		[Fact]
		public void FacebookCallsComeBackNotLoggedInAndLeaveTheButtonsUsable()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3", "tap Facebook Login Button");
				Assert.Contains("Facebook Filter", game.Run("show"));
				game.Run("wait 1");
				Assert.DoesNotContain("Facebook Filter", game.Run("show"));
				game.Run("tap Facebook Feed Button", "wait 1", "tap Facebook Invite Button", "wait 1", "tap Facebook Logout Button", "wait 1");
				Assert.Equal(new[] { "Login", "Login", "Feed", "Login", "AppRequest", "Login" }, FB.Records.Where(r => r != "Init"));
				Assert.Equal(FacebookManager.Status.None, FacebookManager.CurrentStatus);
				Assert.Contains("Label \"Facebook Login\"", game.Run("show"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// Without the apps, Tweet and LINE each open a native alert that is answered before the
		/// next tap. Share shows its in-game error dialog, and no URL is opened.
		/// </summary>
		[Fact]
		public void WithoutTheAppsTweetAndLineShowTheirAlertsAndTheShareButtonItsError()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3", "tap Tweet Button");
				Assert.Equal("Twitterがインストールされていません。", Device.Dialogs.Last().Title);
				game.Run("answer positive", "tap LINE Button");
				Assert.Equal("Lineがインストールされていません。", Device.Dialogs.Last().Title);
				game.Run("answer positive", "tap Share Button");
				Assert.Contains("Share Error Dialog\n      Label \"インストールしてないよ！\"", game.Run("show"));
				Assert.Empty(Device.Opened);
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// A first run asks about Play Games. Yes leads to a failed Authenticate, clears Now
		/// Loading, stores the login key as 1, and leaves the login label shown.
		/// </summary>
		[Fact]
		public void TheFirstRunAsksToSignInToPlayGamesAndAFailedSignInEndsTheLoading()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3");
				Assert.Equal("Google Play ゲーム", Device.Dialogs.Last().Title);
				game.Run("answer positive");
				Assert.Contains("Authenticate false", PlayGamesPlatform.Records);
				Assert.DoesNotContain("Now Loading", game.Run("show"));
				Assert.Equal(1, PlayerPrefs.GetInt("GooglePlayGamesInitialize.GooglePlayGameLoginKey"));
				Assert.Contains("Label \"ログイン\"", game.Run("show"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void AFailedSignInFromTheAchievementsButtonEndsTheLoadingAndLeavesTheButtonUsable()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3", "tap Achievements Button");
				Assert.DoesNotContain("Now Loading", game.Run("show"));
				game.Run("tap Achievements Button", "tap Leaderboards Button");
				// The three failed Authenticate records come one from each tap, and none leaves
				// Now Loading on screen.
				Assert.Equal(3, PlayGamesPlatform.Records.Count(r => r == "Authenticate false"));
				Assert.DoesNotContain("Now Loading", game.Run("show"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// Escape asks whether to quit, and the positive answer calls Application.Quit and shows
		/// the app's quit state.
		/// </summary>
		[Fact]
		public void TheBackKeyAsksToQuitAndYesQuits()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3", "key escape");
				Assert.Equal("アプリを終了しますか？", Device.Dialogs.Last().Message);
				game.Run("answer positive");
				Assert.True(Application.QuitCalled);
				Assert.Contains("app quit", game.Run("show"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void TheMenuKeysReviewOpensTheStorePageAndIsNotAskedAgain()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3", "key menu");
				Assert.Equal(new[] { "レビュー", "終了" }, Device.Dialogs.Last().Buttons.Select(b => b.Text));
				game.Run("answer 1");
				Assert.Equal("このアプリを評価してください。", Device.Dialogs.Last().Message);
				game.Run("answer positive");
				Assert.Contains(Application.OpenedUrls, u => u.StartsWith("market://details?id="));
				Assert.Equal(1, PlayerPrefs.GetInt("appRateFlg"));
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// Index 1 of each analytics record is skipped in both checks, so its value does not
		/// matter. Tapping Start sends a Title screen view and a Title Click Title_Play event, and
		/// the push records hold the Register event and the ON tag.
		/// </summary>
		[Fact]
		public void ScreenViewsEventsAndPushTagsReachTheirStandIns()
		{
			using (var game = new TestGame())
			{
				game.Run("wait 3", "tap Start Button");
				Assert.Contains(Device.Analytics, a => a[0] == "sendScreenView" && a[2] == "Title");
				Assert.Contains(Device.Analytics, a => string.Join(" ", a.Skip(2)) == "Title Click Title_Play");
				Assert.Contains("TrackEvent Register", GrowthPush.Records);
				Assert.Contains("SetTag PushNotification ON", GrowthPush.Records);
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
