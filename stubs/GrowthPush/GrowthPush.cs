/*
 * Stand-in for the GrowthPush push-notification SDK. Push notifications cannot be reached here:
 * each call is only recorded in Records (e.g. "TrackEvent Register", "SetTag PushNotification ON")
 * and does nothing else.
 */
using System.Collections.Generic;

public class GrowthPush
{
	public enum Environment
	{
		Development,
		Production,
	}

	public static readonly List<string> Records = new List<string>();

	public static void Initialize(int applicationId, string secret, Environment environment, bool debug, string senderId)
	{
		Records.Add("Initialize " + applicationId + " " + environment);
	}

	public static void TrackEvent(string name)
	{
		Records.Add("TrackEvent " + name);
	}

	public static void SetTag(string name, string value)
	{
		Records.Add("SetTag " + name + " " + value);
	}

	public static void SetDeviceTags()
	{
		Records.Add("SetDeviceTags");
	}

	public static void ClearBadge()
	{
		Records.Add("ClearBadge");
	}
}
