/*
 * Exposes the Play Games platform through static calls for signing in and out, reporting
 * achievements, posting leaderboard scores and opening the platform's achievement and leaderboard
 * screens. Every achievement, score and screen call goes through Login first and acts only inside
 * its callback once sign-in succeeded. Start must run on the singleton to activate the platform,
 * and Logout needs the singleton instance for its coroutine. Sign-in state is read live from
 * Social.localUser, never stored here.
 */
using System;
using System.Collections;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Cross
{
	public class GooglePlayGamesManager : Singleton<GooglePlayGamesManager>
	{
		/// <summary>
		/// Receives every Authenticate result after the caller's own callback; it is not raised
		/// when Login returns early because the user is already signed in.
		/// </summary>
		public static System.Action<bool> LoginInit = null;
		public static bool IsLoggedIn { get { return Social.localUser.authenticated; } }
		public static System.Action<bool> LogoutEvent;
		void Start()
		{
			// Makes PlayGamesPlatform the Social.Active backend, which the casts below depend on.
			PlayGamesPlatform.Activate();
		}
		static Action<bool> gl;
		public static void Login(Action<bool> result)
		{
			// Already signed in, so success is reported at once without authenticating again.
			if (IsLoggedIn)
			{
				if (result != null) result.Invoke(true);
				return;
			}
			Action<bool> callback = (r) =>
			{
				if (result != null) result.Invoke(r);
				if (LoginInit != null) LoginInit.Invoke(r);
			};
			Social.localUser.Authenticate(callback);
		}
		static Action<bool> gm;
		public static void Logout(Action<bool> result)
		{
			if (Instance == null)
			{
				if (result != null) result.Invoke(false);
			}
			else
			{
				// Needs the MonoBehaviour instance because the sign-out is confirmed across frames
				// in a coroutine.
				Instance.StartCoroutine(LogoutThread(result));
			}
		}
		/// <summary>
		/// Polls each frame for up to five seconds until the local user reads as not authenticated;
		/// at 60 fps that is about 300 frames before reporting false.
		/// </summary>
		static IEnumerator LogoutThread(Action<bool> result)
		{
			var limit = 5f;
			var pgp = Social.Active as PlayGamesPlatform;
			if (pgp == null)
			{
				if (result != null) result.Invoke(false);
				if(LogoutEvent != null) LogoutEvent.Invoke(false);
			}
			else
			{
				pgp.SignOut();
			}
			while (true)
			{
				if (!IsLoggedIn)
				{
					if (result != null) result.Invoke(true);
					if(LogoutEvent != null) LogoutEvent.Invoke(true);
					break;
				}
				// Subtracting deltaTime keeps the limit in seconds whatever the frame rate.
				limit -= UnityEngine.Time.deltaTime;
				if (limit <= 0)
				{
					if (result != null) result.Invoke(false);
					if(LogoutEvent != null) LogoutEvent.Invoke(false);
					break;
				}
				yield return null;
			}
		}
		public static void ReportProgress(GooglePlayGamesAchievementId id, double progress)
		{
			ReportProgress(id, progress, null);
		}
		public static void ReportProgress(GooglePlayGamesAchievementId id, double progress, Action<bool> result)
		{
			ReportProgress(id.ToLabel(), progress, result);
		}
		/// <summary>
		/// If sign-in fails or the active platform is not Play Games, nothing is reported and
		/// result is not called.
		/// </summary>
		static void ReportProgress(string id, double progress, Action<bool> result)
		{
			Login((r) =>
			{
				if (!r) return;
				var pgp = Social.Active as PlayGamesPlatform;
				if (pgp == null) return;
				pgp.ReportProgress(id, progress, result);
			});
		}
		public static void IncrementAchievement(GooglePlayGamesAchievementId id, int add)
		{
			IncrementAchievement(id, add, null);
		}
		public static void IncrementAchievement(GooglePlayGamesAchievementId id, int add, Action<bool> result)
		{
			IncrementAchievement(id.ToLabel(), add, result);
		}
		static void IncrementAchievement(string id, int add, Action<bool> result)
		{
			Login((r) =>
			{
				if (!r) return;
				var pgp = Social.Active as PlayGamesPlatform;
				if (pgp == null) return;
				// add is the number of steps added to an incremental achievement.
				pgp.IncrementAchievement(id, add, result);
			});
		}
		public static void UnlockAchievement(GooglePlayGamesAchievementId id)
		{
			UnlockAchievement(id, null);
		}
		public static void UnlockAchievement(GooglePlayGamesAchievementId id, Action<bool> result)
		{
			// Unlocking is a progress report of 100, meaning fully complete.
			ReportProgress(id.ToLabel(), 100, result);
		}
		static void UnlockAchievement(string id, Action<bool> result)
		{
			Login((r) =>
			{
				if (!r) return;
				var pgp = Social.Active as PlayGamesPlatform;
				if (pgp == null) return;
				pgp.ReportProgress(id, 100, result);
			});
		}
		public static void PostScore(GooglePlayGamesLeaderboardId id, int score)
		{
			PostScore(id, score, null);
		}
		public static void PostScore(GooglePlayGamesLeaderboardId id, int score, Action<bool> result)
		{
			PostScore(id.ToLabel(), score, result);
		}
		static void PostScore(string id, int score, Action<bool> result)
		{
			Login((r) =>
			{
				if (!r) return;
				// Uses the generic Social API, so no PlayGamesPlatform cast is needed here.
				Social.ReportScore(score, id, result);
			});
		}
		public static void ShowAchievementsUI()
		{
			Login((r) =>
			{
				if (!r) return;
				var pgp = Social.Active as PlayGamesPlatform;
				if (pgp == null) return;
				pgp.ShowAchievementsUI();
			});
		}
		public static void ShowLeaderboardUI()
		{
			Login((r) =>
			{
				if (!r) return;
				var pgp = Social.Active as PlayGamesPlatform;
				if (pgp == null) return;
				pgp.ShowLeaderboardUI();
			});
		}
	}
}
