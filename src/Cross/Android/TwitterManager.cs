/*
 * Checks whether the Twitter app is installed, by package name or application name, and starts a
 * tweet by passing a fixed URL prefix, the message and a callback object and method name to
 * UrlScheme.Open. DeviceId falls back to the MAC address when UserData.DeviceId is null or empty.
 */
using UnityEngine;

namespace Cross.Android
{
	public static class TwitterManager
	{
		#region Class
		public static class TweetResult
		{
			public const string Success = "-1";
			public const string Failure = "0";
		}
		#endregion

		#region Variable
		private const string TweetUrl = "twitter://post?message=";
		#endregion

		#region Property
		public static string DeviceId
		{
			get
			{
				return string.IsNullOrEmpty(UserData.DeviceId) ?
					UserData.MacAddress : UserData.DeviceId;
			}
		}

		public static bool IsExistApplication
		{
			get
			{
                return UserData.IsExistApplicationFromPackageName("com.twitter.android") ||
                    UserData.IsExistApplicationFromApplicationName("twitter");
			}
		}
		#endregion

		#region Method
		public static void Tweet(string text, GameObject gameObject, string methodName)
		{
			// Without a UrlScheme singleton instance the tweet is silently skipped.
			if(Singleton<UrlScheme>.Instance == null)
				return;
				
			UrlScheme.Open(TweetUrl, text, gameObject, methodName);
		}
		#endregion
	}
}
