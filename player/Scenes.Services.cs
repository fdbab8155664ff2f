// The services' objects a scene holds: the banner ad, the shop's purchase buttons, the
// social buttons (Facebook, tweet, LINE, share), the Play Games question and buttons, the offers button, and the
// Android back and menu keys with the quit and review dialogs.
using System;
using System.Collections.Generic;
using Cross;
using Cross.Android;
using Cross.Android.Ad;
using UnityEngine;
using static Player.Build;
using Button = Cross.Android.AlertDialog.Parameter.Button;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>Adds the services' buttons and dialogs under a scene's root (built inactive, so they wake with it).</summary>
		public static void Services(GameObject sceneRoot)
		{
			Make<AdControllerCustom>("Banner", sceneRoot).Set("setting", AdSetting.BannerMediation);
			ShopButtons(sceneRoot);
			SocialButtons(sceneRoot);
			PlayGamesButtons(sceneRoot);
			Touchable(Make<TapjoyShowOfferButton>("Offers Button", sceneRoot));
			var quit = Make<AndroidButtonDialogQuit>("Quit Dialog", sceneRoot);
			quit.keyCode = KeyCode.Escape;
			quit.Set("jp", NativeQuestion(quit.gameObject, "確認", "アプリを終了しますか？", "はい", null, "いいえ"))
				.Set("us", NativeQuestion(quit.gameObject, "Check", "App Exit?", "Yes", null, "No"));
			var menu = Make<AndroidButtonMenuQuit>("Android Menu", sceneRoot);
			menu.keyCode = KeyCode.Menu;
			menu.Set("item", new List<AndroidMenu.Item> {
				new AndroidMenu.Item { text = "レビュー", target = StoreReview(sceneRoot).gameObject, method = "Show" },
				new AndroidMenu.Item { text = "終了", target = quit.gameObject, method = "ForceExecute" } });
		}

		/// <summary>A native dialog's texts with its buttons calling Positive, Neutral and Negative on target (null text: no button).</summary>
		static AlertDialog.Parameter NativeQuestion(GameObject target, string title, string message, string positive, string neutral, string negative)
		{
			return new AlertDialog.Parameter(R.drawable.ic_dialog_alert, title, message,
				new Button(positive, target, "Positive", string.Empty),
				neutral == null ? null : new Button(neutral, target, "Neutral", string.Empty),
				negative == null ? null : new Button(negative, target, "Negative", string.Empty));
		}

		/// <summary>The store review question (the game scene's result stars ask it too).</summary>
		public static ReviewDialog StoreReview(GameObject parent)
		{
			var review = Make<ReviewDialog>("Review Dialog", parent);
			return review.Set("japanese", NativeQuestion(review.gameObject, "レビュー", "このアプリを評価してください。", "評価する", "今後表示しない", "あとで"))
				.Set("english", NativeQuestion(review.gameObject, "Review", "Please rate this app.", "Rate", "Never", "Later"));
		}

		/// <summary>A purchase button per product; the busy mark and the result dialogs they share.</summary>
		static void ShopButtons(GameObject sceneRoot)
		{
			var shop = Object("Shop", sceneRoot);
			var busy = Label("Purchasing", shop, "Purchasing...").gameObject;
			busy.SetActive(false);
			var done = MessageDialog("Purchase Done", shop, "Thank you!");
			var failed = MessageDialog("Purchase Failed", shop, "Not purchased.");
			foreach (BillingProductId product in Enum.GetValues(typeof(BillingProductId)))
				Touchable(Make<BillingControllerCustom>("Buy " + product, shop))
					.Set("billingProductId", product).Set("success", done).Set("failure", failed).Set("finally", busy);
		}

		/// <summary>A closed dialog showing a text, with a close button.</summary>
		static GameObject MessageDialog(string name, GameObject parent, string text)
		{
			var dialog = Object(name, parent);
			Label("Label", dialog, text);
			Touchable(Make<CloseButtonOriginal>("Close Button", dialog)).Set("dialog", dialog);
			dialog.SetActive(false);
			return dialog;
		}

		/// <summary>Facebook's login, logout, feed and invite buttons, the tweet and LINE buttons and a share button.</summary>
		static void SocialButtons(GameObject sceneRoot)
		{
			var social = Object("Social", sceneRoot);
			var login = Touchable(Make<FacebookLoginButton>("Facebook Login Button", social));
			login.loginActiveOffList = new List<GameObject> { Label("Label", login.gameObject, "Facebook Login").gameObject };
			var logout = Touchable(Make<FacebookLoginLogoutButton>("Facebook Logout Button", social));
			logout.loginActiveOffList = new List<GameObject> { Label("Label", logout.gameObject, "Facebook Logout").gameObject };
			var feed = Touchable(Make<FacebookFeedButton>("Facebook Feed Button", social));
			feed.jpTitle = "いっしょにあそぼう";
			feed.jpText = "ステージをクリアしたよ！";
			feed.usTitle = "Play with me";
			feed.usText = "I cleared a stage!";
			Touchable(Make<FacebookAppRequestButton>("Facebook Invite Button", social))
				.Set("title", "招待").Set("message", "いっしょにあそぼう！");

			var tweet = Touchable(Make<TweetButton>("Tweet Button", social));
			tweet.jpText = "いっしょにあそびませんか？";
			tweet.usText = "Do you play with me?";
			tweet.Set("type", 1).Set("target", tweet.gameObject).Set("method", "Result")
				.Set("jpDialog", new AlertDialog.Parameter(R.drawable.ic_dialog_alert, "Twitterがインストールされていません。", string.Empty, new Button("OK")))
				.Set("usDialog", new AlertDialog.Parameter(R.drawable.ic_dialog_alert, "Twitter is not installed.", string.Empty, new Button("OK")));
			var line = Touchable(Make<LineSendMessageButton>("LINE Button", social));
			line.text = "いっしょにあそびませんか？";
			line.Set("type", 1).Set("target", line.gameObject).Set("method", "Result")
				.Set("dialog", new AlertDialog.Parameter(R.drawable.ic_dialog_alert, "Lineがインストールされていません。", string.Empty, new Button("OK", null, string.Empty, string.Empty), null, null));

			var error = MessageDialog("Share Error Dialog", social, "");
			var share = Touchable(Make<NormalTweetButton>("Share Button", social));
			share.text = "いっしょにあそびませんか？";
			share.input = Make<UIInput>("Share Input", social);
			share.textLabel = Label("Share Text", share.input.gameObject);
			share.errorLabel = error.transform.Find("Label").GetComponent<UILabel>();
			share.obo = Make<OpenButtonOriginal>("Share Error Opener", social).Set("dialog", error);
			share.twitterOnly = true;
		}

		/// <summary>The first-run sign-in question, the sign-in switch, achievements and leaderboards.</summary>
		static void PlayGamesButtons(GameObject sceneRoot)
		{
			var playGames = Object("Play Games", sceneRoot);
			var question = Make<GooglePlayGamesLoginDialog>("Play Games Login Dialog", playGames);
			question.Set("googlePlayGameLoginDialogJp", NativeQuestion(question.gameObject, "Google Play ゲーム", "Google Play ゲームにログインしますか？", "はい", "あとで", "いいえ"))
				.Set("googlePlayGameLoginDialogUs", NativeQuestion(question.gameObject, "Google Play Games", "Sign in to Google Play Games?", "Yes", "Later", "No"));
			var signIn = Touchable(Make<GooglePlayGamesLoginSwitchButton>("Play Games Button", playGames));
			signIn.Set("click", true).Set("label", Label("Label", signIn.gameObject))
				.Set("login", new GooglePlayGamesLoginSwitchButton.Status { jpText = "ログイン", usText = "Sign in" })
				.Set("logout", new GooglePlayGamesLoginSwitchButton.Status { jpText = "ログアウト", usText = "Sign out" });
			Touchable(Make<GooglePlayGamesAction>("Achievements Button", playGames))
				.Set("type", GooglePlayGamesAction.Type.ShowAchievementsUI).Set("click", true);
			Touchable(Make<GooglePlayGamesAction>("Leaderboards Button", playGames))
				.Set("type", GooglePlayGamesAction.Type.ShowLeaderboardUI).Set("click", true);
		}
	}
}
