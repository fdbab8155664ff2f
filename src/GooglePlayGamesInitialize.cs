using Cross;
using UnityEngine;

/// <summary>
/// Google Play Gamesのログイン状態
/// </summary>
public class GooglePlayGamesInitialize : MonoBehaviour
{
	/// <summary>ログインするか（0 未確認, 1 する, -1 しない）</summary>
	const string GooglePlayGameLoginKey = "GooglePlayGamesInitialize.GooglePlayGameLoginKey";

	/// <summary>
	/// ログインすると答えていれば起動時にログイン
	/// </summary>
	void Start()
	{
		if (PlayerPrefs.GetInt(GooglePlayGameLoginKey, 0) == 1)
		{
			GooglePlayGamesManager.Login(result => UpdateStatus());
		}
	}

	/// <summary>
	/// ログイン状態を反映
	/// </summary>
	public static void UpdateStatus()
	{
		foreach (var button in Object.FindObjectsOfType<GooglePlayGamesLoginSwitchButton>())
		{
			button.SendMessage("OnResult", true);
		}
	}
}
