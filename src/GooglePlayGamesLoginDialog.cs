/*
 * Offers a Google Play Games sign-in dialog once per app run. The prompt is kept from reappearing
 * by a saved preference: 1 means signed in or accepted, -1 means declined, and 0 means never
 * answered.
 */
using UnityEngine;
using Cross;

public class GooglePlayGamesLoginDialog : MonoBehaviour
{
	[SerializeField] private Cross.Android.AlertDialog.Parameter googlePlayGameLoginDialogJp = null;
	[SerializeField] private Cross.Android.AlertDialog.Parameter googlePlayGameLoginDialogUs = null;

	/// <summary>
	/// Static, so only the first instance in a process decides whether to prompt. Every later
	/// instance destroys its own GameObject.
	/// </summary>
	private static bool init = true;
	private void Start()
	{
		// An existing sign-in is recorded, so a player who later signs out is not prompted again.
		if (GooglePlayGamesManager.IsLoggedIn)
		{
			PlayerPrefs.SetInt("GooglePlayGamesInitialize.GooglePlayGameLoginKey", 1);
			PlayerPrefs.Save();
		}

		if (init)
		{
			init = false;

			// The dialog appears only when the player is signed out and has never answered (key
			// 0).
			if (GooglePlayGamesManager.IsLoggedIn == false &&
				PlayerPrefs.GetInt("GooglePlayGamesInitialize.GooglePlayGameLoginKey", 0) == 0)
			{
				if (Utility.Japanese)
				{
					Cross.Android.AlertDialog.Show(googlePlayGameLoginDialogJp);
				}
				else
				{
					Cross.Android.AlertDialog.Show(googlePlayGameLoginDialogUs);
				}
			}
		}
		else
		{
			Cross.GameObjectCustom.Destroy(gameObject);
		}
	}

	private void Positive(string value)
	{
		Loading.On(false, false, null);

		// The key is set to 1 and loading is turned off whatever the login result is.
		GooglePlayGamesManager.Login((result)=>
		{
			GooglePlayGamesInitialize.UpdateStatus();

			PlayerPrefs.SetInt("GooglePlayGamesInitialize.GooglePlayGameLoginKey", 1);
			PlayerPrefs.Save();

			Loading.Off();
		});
	}

	/// <summary>
	/// Leaves the key at 0, so the prompt comes back on the next launch but not again in this run.
	/// </summary>
	private void Neutral(string value)
	{
	}

	private void Negative(string value)
	{
		// Declining is saved as -1, so the dialog is never shown again.
		PlayerPrefs.SetInt("GooglePlayGamesInitialize.GooglePlayGameLoginKey", -1);
		PlayerPrefs.Save();
	}
}
