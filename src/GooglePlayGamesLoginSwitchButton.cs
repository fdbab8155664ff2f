/*
 * Turns the Google Play Games action button into a login/logout toggle. After each action result,
 * and on enable, it sets the action type and shows the matching colour and Japanese or English
 * label.
 */
using Cross;
using System;
using UnityEngine;

public class GooglePlayGamesLoginSwitchButton : GooglePlayGamesAction
{
	[Serializable]
	public class Status 
	{
		public Color color;
		public string jpText = string.Empty;
		public string usText = string.Empty;
	}

	[SerializeField] private UISprite background = null;
	[SerializeField] private UILabel label = null;
	[SerializeField] private Status login = null;
	[SerializeField] private Status logout = null;

	private void OnEnable()
	{
		// Passing true makes the display follow only the current login state when the button
		// appears.
		OnResult(true);
	}

	protected override void OnResult(bool result)
	{
		base.OnResult(result);

		// Counts as signed in only when the manager reports a login and the last result succeeded.
		// In that case the logout appearance is shown.
		bool isLogin = (GooglePlayGamesManager.IsLoggedIn && result);
		var status = isLogin ? logout : login;
		// The type is updated before the null check, so it changes even when no Status is
		// assigned.
		this.type = isLogin ? Type.LOGIN_PLAYER_NAME_SWITCH : Type.LOGIN;

		if (status == null)
		{
			return;
		}

		if (background != null)
		{
			background.color = status.color;
		}

		if (label != null)
		{
			if (Utility.Japanese)
			{
				label.text = status.jpText;
			}
			else
			{
				label.text = status.usText;
			}
		}
	}
}
