/*
 * Stand-in for the Google Play Games plugin's social platform. Play Games cannot be reached
 * here: sign-in fails (its callback gets false), the user is never authenticated, and every
 * score or achievement report answers false. The achievement and leaderboard screens show nothing.
 * Sign-ins and the screens asked for are recorded in Records (e.g. "Authenticate false").
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static readonly List<string> Records = new List<string>();

		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public static void Activate()
		{
			if (!(Social.Active is PlayGamesPlatform))
				Social.Active = new PlayGamesPlatform();
		}

		public ILocalUser localUser { get { return this.user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null)
				callback(false);
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			if (callback != null)
				callback(false);
		}

		public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
		{
			if (callback != null)
				callback(false);
		}

		public void SignOut()
		{
			Records.Add("SignOut");
		}

		public void ShowAchievementsUI()
		{
			Records.Add("ShowAchievementsUI");
		}

		public void ShowLeaderboardUI()
		{
			Records.Add("ShowLeaderboardUI");
		}
	}

	internal class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get { return false; } }

		public void Authenticate(Action<bool> callback)
		{
			PlayGamesPlatform.Records.Add("Authenticate false");
			if (callback != null)
				callback(false);
		}
	}
}
