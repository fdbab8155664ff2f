/*
 * Initializes GrowthPush push notifications once per process, logs a launch event, and clears the
 * badge. On its first LateUpdate it syncs the "PushNotification" tag with the saved notice
 * setting.
 */
using UnityEngine;

public class GrowthPushComponent : MonoBehaviour
{
	[SerializeField] private int applicationId;
	[SerializeField] private string secret;
	[SerializeField] private string senderId;
	[SerializeField] private bool debug;

	private bool lateUpdate = true;
	/// <summary>
	/// Static, so later scene loads that create this component again skip initialization.
	/// </summary>
	private static bool awake = true;

	private void Awake()
	{
		if (awake)
		{
			awake = false;

			// The debug flag selects the Development environment; otherwise Production is used.
			GrowthPush.Initialize(applicationId, secret, debug ? GrowthPush.Environment.Development : GrowthPush.Environment.Production, debug, senderId);
			GrowthPush.TrackEvent ("Launch");
			GrowthPush.SetDeviceTags ();
			GrowthPush.ClearBadge ();
		}
	}

	private void LateUpdate()
	{
		// Runs only on this instance's first LateUpdate, after Awake has initialized the SDK.
		if (lateUpdate)
		{
			lateUpdate = false;
			ChangeNotificationFlag ();
		}
	}

	/// <summary>
	/// プッシュ通知フラグ変更
	/// </summary>
	public static void ChangeNotificationFlag()
	{
		// Public and static so a settings screen can call it again after the setting changes.
		if (LifeSwitch.LifeNoticeSave ) 
		{
			GrowthPush.SetTag ("PushNotification", "ON");
		}
		else
		{
			GrowthPush.SetTag ("PushNotification", "OFF");
		}
	}
}
