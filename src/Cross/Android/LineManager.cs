using UnityEngine;


namespace Cross.Android
{
	/// <summary>
	/// LINE
	/// </summary>
	public static class LineManager
	{
		// メッセージ送信
		private const string SendMessageUrl = "line://msg/text/";

		/// <summary>
		/// デバイスID
		/// </summary>
		public static string DeviceId
		{
			get
			{
				return string.IsNullOrEmpty(UserData.DeviceId) ? UserData.MacAddress : UserData.DeviceId;
			}
		}

		/// <summary>
		/// LINEアプリがインストールされているか
		/// </summary>
		public static bool IsExistApplication
		{
			get
			{
				// パッケージ名からアプリがインストールされているか判定
				return UserData.IsExistApplicationFromPackageName("jp.naver.line.android")
				// アプリケーション名からアプリがインストールされているか判定
				|| UserData.IsExistApplicationFromApplicationName("line");
			}
		}

		/// <summary>
		/// メッセージ送信
		/// </summary>
		/// <param name="text"></param>
		/// <param name="gameObject"></param>
		/// <param name="methodName"></param>
		public static void SendMessage(string text, GameObject gameObject, string methodName)
		{
			if (Singleton<UrlScheme>.Instance == null)
			{
				return;
			}

			UrlScheme.Open(SendMessageUrl, text, gameObject, methodName);
		}
	}
}
