/*
 * Runs one Google Play Games action (login, logout, or showing achievements or leaderboard UI),
 * chosen by the serialized type, when clicked if click is set. Execute blocks re-entry, shows
 * loading, and builds a completion callback that clears the guard, raises Result and OnResult, and
 * hides loading. Resuming the app fires that callback with true unless Continue marks a pending
 * login.
 */
using UnityEngine;

namespace Cross
{
	public class GooglePlayGamesAction : MonoBehaviour
	{
		public System.Action<bool> Result { get; set; }

		public enum Type
		{
			None,
			Login,
			LoginActiveOff,
			Logout,
			ShowAchievementsUI,
			ShowLeaderboardUI,
			LOGIN,
			LOGIN_PLAYER_NAME_SWITCH,
		}

		[SerializeField] protected Type type;
		[SerializeField] protected bool click;

		private bool execute = false;

		private System.Action<bool> callback;
		/// <summary>
		/// True while a login started for a UI request is pending, so a resume does not complete
		/// early.
		/// </summary>
		private bool Continue;

		#region unity event
		void OnClick ()
		{
			if (click)
				Execute ();
		}

		void OnApplicationPause (bool pause)
		{
			if (!pause && !Continue && callback != null) {
				callback (true);
			}
		}
		#endregion

		private void Execute ()
		{
			this.Execute (type);
		}

		private void Execute (Type type)
		{
			// Ignores clicks until the earlier action completes.
			if (execute)
				return;
			execute = true;
			if (type != Type.None) {
				Loading.On ();
			}
			callback = null;
			callback += (result) => {
				execute = false;
				if (Result != null) {
					Result (result);
				}
				OnResult (result);
				Loading.Off ();
				callback = null;
			};

			switch (type) {
			case Type.Login:
			case Type.LOGIN:
				Continue = false;
				GooglePlayGamesManager.Login (callback);
				break;
			case Type.LoginActiveOff:
				Continue = false;
				// Added after the shared handler, so hiding happens after Result and OnResult on
				// success.
				callback += (r) => {
					if (r && gameObject.activeSelf) {
						gameObject.SetActive (false);
					}
				};
				GooglePlayGamesManager.Login (callback);
				break;
			case Type.Logout:
			case Type.LOGIN_PLAYER_NAME_SWITCH:
				Continue = false;
				GooglePlayGamesManager.Logout (callback);
				break;
			case Type.ShowAchievementsUI:
				if (GooglePlayGamesManager.IsLoggedIn) {
					Continue = false;
					GooglePlayGamesManager.ShowAchievementsUI ();
				} else {
					this.Continue = true;
					GooglePlayGamesManager.Login ((r) => {
						this.Continue = false;
						if (r) {
							GooglePlayGamesManager.ShowAchievementsUI ();
						} else {
							// On success, completion instead waits for the app to resume from the
							// shown UI.
							callback (false);
						}
					});
				}
				break;
			case Type.ShowLeaderboardUI:
				if (GooglePlayGamesManager.IsLoggedIn) {
					Continue = false;
					GooglePlayGamesManager.ShowLeaderboardUI ();
				} else {
					this.Continue = true;
					GooglePlayGamesManager.Login ((r) => {
						this.Continue = false;
						if (r) {
							GooglePlayGamesManager.ShowLeaderboardUI ();
						} else {
							callback (false);
						}
					});
				}
				break;
			}
		}
		protected virtual void OnResult (bool result)
		{
		}
	}
}
