/*
 * Stand-in for the Tapjoy SDK (TapjoyPlugin, TapjoyEvent, TapjoyEventRequest). Tapjoy cannot be
 * reached here: the connect request fails (connectCallFailed), showing offers fails
 * (showOffersFailed), every other request raises its Failed event, an event's Send answers
 * SendEventFailed, and the user holds no tap points. Failures are raised at once. The requests
 * are recorded in Records (e.g. "RequestTapjoyConnect", "ShowOffers").
 */
using System;
using System.Collections.Generic;

public class TapjoyPlugin
{
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;
	public static event Action awardTapPointsSucceeded;
	public static event Action awardTapPointsFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action getFullScreenAdSucceeded;
	public static event Action getFullScreenAdFailed;
	public static event Action getDisplayAdSucceeded;
	public static event Action getDisplayAdFailed;
	public static event Action videoAdStarted;
	public static event Action videoAdFailed;
	public static event Action videoAdCompleted;
	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;
	public static event Action showOffersFailed;

	public static readonly List<string> Records = new List<string>();

	public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
	{
		Records.Add("RequestTapjoyConnect");
		Raise(connectCallFailed);
	}

	public static void AppPause()
	{
	}

	public static void AppResume()
	{
	}

	public static void GetTapPoints()
	{
		Records.Add("GetTapPoints");
		Raise(getTapPointsFailed);
	}

	public static int QueryTapPoints()
	{
		return 0;
	}

	public static void ShowFullScreenAd()
	{
		Records.Add("ShowFullScreenAd");
		Raise(getFullScreenAdFailed);
	}

	public static void ShowDisplayAd()
	{
		Records.Add("ShowDisplayAd");
		Raise(getDisplayAdFailed);
	}

	public static void ShowOffers()
	{
		Records.Add("ShowOffers");
		Raise(showOffersFailed);
	}

	private static void Raise(Action handler)
	{
		if (handler != null)
			handler();
	}
}

public class TapjoyEvent
{
	private readonly string name;
	private readonly ITapjoyEvent callback;

	public TapjoyEvent(string name, ITapjoyEvent callback)
	{
		this.name = name;
		this.callback = callback;
	}

	public void EnablePreload(bool enable)
	{
	}

	public void Send()
	{
		if (this.callback != null)
			this.callback.SendEventFailed(this, "Tapjoy is not connected");
	}

	public string GetName()
	{
		return this.name;
	}
}

public class TapjoyEventRequest
{
	public int type;
	public string identifier;
	public int quantity;

	public void EventRequestCompleted()
	{
	}
}
