/*
 * Connects to the Tapjoy plugin and reacts to its callbacks. Awake subscribes the handlers to
 * TapjoyPlugin's static events, and OnDisable removes the same set. Start then requests a
 * connection with logging flags for the platform. A successful connect preloads a "video_unit"
 * event, and whenever that event's content disappears a fresh one is sent, so one stays preloaded.
 * The handlers mostly log and update tapPointsLabel, while viewIsShowing tracks whether a Tapjoy
 * view is open, so a fetched display ad is shown only when none is.
 */
using UnityEngine;
using System.Collections.Generic;

using Cross;
using Cross.Android;
using CAQ = Cross.Android.BillingPurchaseInfo.ConsumeAfterQuery;
using Cross.WebService;


public class TapjoyCustom : MonoBehaviour, ITapjoyEvent {

	[SerializeField]
	TapJoyDialog tapJoyDialog;
	
	[SerializeField]
	GameObject Panel;


	/// <summary>
	/// The current preloaded event, replaced on connect success and whenever its content
	/// disappears; the interface callbacks match against it by name.
	/// </summary>
	private TapjoyEvent directPlayEvent;
	private TapjoyEvent sampleEvent;
	
	private bool autoRefresh = false;
	private bool viewIsShowing = false;
	
	/// <summary>
	/// Whether the latest send of directPlayEvent reported available content.
	/// </summary>
	private bool directPlayContent = false;
	
	/// <summary>
	/// When true, OnApplicationPause forwards neither pause nor resume to the plugin.
	/// </summary>
	private bool shouldTransition = false;
	
	/// <summary>
	/// Status text that the points and event handlers overwrite, with each write replacing the
	/// previous text.
	/// </summary>
	private string tapPointsLabel = string.Empty;
	
	/// <summary>
	/// Static, so it is shared by all instances; HandleSpendTapPointsSucceeded resets it to false.
	/// </summary>
	private static bool exchange = false;

	public string appId;
	public string appSecretKey;
	
	/// <summary>
	/// The logging option key differs per platform, so each platform branch of Start adds its own
	/// key to the connect flags.
	/// </summary>
	private static string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
	private static string ENABLE_LOGGING_ANDROID = "enable_logging";

	const string tapSave = "tapSave";
	/// <summary>
	/// Stores an int in PlayerPrefs under "tapSave"; reading returns 0 when nothing has been
	/// stored.
	/// </summary>
	public static int TapSave
	{
		set{ PlayerPrefs.SetInt(tapSave , value);}
		get{ return PlayerPrefs.GetInt(tapSave);}
	}
	
	void Start()
	{
		// On Android the current thread is attached to the Java VM before any plugin calls are
		// made through JNI.
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJNI.AttachCurrentThread();
		}
		
		Dictionary<string, object> connectFlags = new Dictionary<string, object>();
		// Only Android and iPhone players request a connection; on any other platform no connect
		// request is made, so no connect callbacks follow.
		if (Application.platform == RuntimePlatform.Android)
		{
			connectFlags.Add(ENABLE_LOGGING_ANDROID, true);
			
			TapjoyPlugin.RequestTapjoyConnect(appId, appSecretKey, connectFlags);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			connectFlags.Add(ENABLE_LOGGING_IOS, true);
			
			connectFlags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
			
			TapjoyPlugin.RequestTapjoyConnect(appId, appSecretKey, connectFlags);
		}
	}
	
	void Awake()
	{
		
		Debug.Log("C#: Awaking and adding Tapjoy Events");
		
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
		
		TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;
		
		TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;
		
		TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;
		
		TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
		
		TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;
		
		TapjoyPlugin.getDisplayAdSucceeded += HandleGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed += HandleGetDisplayAdFailed;
		
		TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;
		
		TapjoyPlugin.viewOpened += HandleViewOpened;
		TapjoyPlugin.viewClosed += HandleViewClosed;
		
		TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;

	}
	
	void OnApplicationPause(bool pause) {
		
		Debug.Log("C#: Application Pause: " + pause
		          + " expected transition: " + shouldTransition);
		
		if (!shouldTransition)
		{
			if (pause)
			{
				TapjoyPlugin.AppPause();
				
			}
			else
			{
				TapjoyPlugin.AppResume();
			}
		}
	}
	/// <summary>
	/// Removes exactly the handlers Awake added. Because Awake runs only once per component, these
	/// handlers stay detached after a disable and enable cycle.
	/// </summary>
	void OnDisable()
	{
		Debug.Log("C#: Disabling and removing Tapjoy Events");
		
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
		
		TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;
		
		TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;
		
		TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;
		
		TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
		
		TapjoyPlugin.getFullScreenAdSucceeded -= HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed -= HandleGetFullScreenAdFailed;
		
		TapjoyPlugin.getDisplayAdSucceeded -= HandleGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed -= HandleGetDisplayAdFailed;
		
		TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;
		
		TapjoyPlugin.viewOpened -= HandleViewOpened;
		TapjoyPlugin.viewClosed -= HandleViewClosed;
		
		TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;
	}
	
	/// <summary>
	/// Creates the preloaded "video_unit" event with this component as its ITapjoyEvent listener;
	/// later results for it arrive through the interface methods below.
	/// </summary>
	public void HandleTapjoyConnectSuccess()
	{
		Debug.Log("C#: HandleTapjoyConnectSuccess");
		
		directPlayEvent = new TapjoyEvent("video_unit", this);
		directPlayEvent.EnablePreload(true);
		directPlayEvent.Send();
		
	}
	
	public void HandleTapjoyConnectFailed()
	{
		Debug.Log("C#: HandleTapjoyConnectFailed");
	}
	
	
	
	
	/// <summary>
	/// Refreshes the label from QueryTapPoints and passes the reported points on to
	/// ExchangeTapPointsToDiamond.
	/// </summary>
	private void HandleGetTapPointsSucceeded(int points)
	{
		Debug.Log("C#: HandleGetTapPointsSucceeded: " + points);
		
		tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
		ExchangeTapPointsToDiamond(points);
	}
	
	public void HandleGetTapPointsFailed()
	{
		Debug.Log("C#: HandleGetTapPointsFailed");
	}
	
	public void HandleSpendTapPointsSucceeded(int points)
	{
		Debug.Log("C#: HandleSpendTapPointsSucceeded: " + points);
		
		tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
		exchange = false;

	}
	
	public void HandleSpendTapPointsFailed()
	{
		Debug.Log("C#: HandleSpendTapPointsFailed");
	}
	
	public void HandleAwardTapPointsSucceeded()
	{
		Debug.Log("C#: HandleAwardTapPointsSucceeded");
		
		tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
	}
	
	public void HandleAwardTapPointsFailed()
	{
		Debug.Log("C#: HandleAwardTapPointsFailed");
	}
	
	/// <summary>
	/// Shows only the newly earned amount, not a total; e.g. earning 50 sets the label to "Currency
	/// Earned: 50".
	/// </summary>
	public void HandleTapPointsEarned(int points)
	{
		Debug.Log("C#: CurrencyEarned: " + points);
		
		tapPointsLabel = "Currency Earned: " + points;
	}
	
	public void HandleGetFullScreenAdSucceeded()
	{
		Debug.Log("C#: HandleGetFullScreenAdSucceeded");
		
		// Show a Full Screen Ad
		TapjoyPlugin.ShowFullScreenAd();
	}
	
	public void HandleGetFullScreenAdFailed()
	{
		Debug.Log("C#: HandleGetFullScreenAdFailed");
	}
	
	/// <summary>
	/// A fetched display ad is shown only while no other Tapjoy view is open; otherwise it is left
	/// unshown.
	/// </summary>
	public void HandleGetDisplayAdSucceeded()
	{
		Debug.Log("C#: HandleGetDisplayAdSucceeded");
		
		if (!viewIsShowing)
		{
			TapjoyPlugin.ShowDisplayAd();
		}
	}
	
	public void HandleGetDisplayAdFailed()
	{
		Debug.Log("C#: HandleGetDisplayAdFailed");
	}
	
	public void HandleVideoAdStarted()
	{
		Debug.Log("C#: HandleVideoAdStarted");
	}
	
	public void HandleVideoAdFailed()
	{
		Debug.Log("C#: HandleVideoAdFailed");
	}
	
	public void HandleVideoAdCompleted()
	{
		Debug.Log("C#: HandleVideoAdCompleted");
	}
	
	public void HandleViewOpened(TapjoyViewType viewType)
	{
		Debug.Log("C#: HandleViewOpened");
		
		viewIsShowing = true;
	}
	
	public void HandleViewClosed(TapjoyViewType viewType)
	{
		Debug.Log("C#: HandleViewClosed");
		
		viewIsShowing = false;
	}
	
	public void HandleShowOffersFailed()
	{
		Debug.Log("C#: HandleShowOffersFailed");
	}
	
	
	#region ITapjoyEvent implementation
	public void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable)
	{
		Debug.Log("C#: SendEventSucceeded, contentIsAvailable: " + contentIsAvailable + " for event: " + tapjoyEvent.GetName());
		// Only results for the current directPlayEvent update directPlayContent, which relies on
		// directPlayEvent having been set in the connect-success handler before any send.
		if (tapjoyEvent.GetName() == directPlayEvent.GetName())
		{
			directPlayContent = contentIsAvailable;
		}

	}
	
	public void ContentIsReady(TapjoyEvent tapjoyEvent, int status)
	{
		Debug.Log("C#: ContentIsReady for event: " + tapjoyEvent.GetName() + " with status: " + status);

	}
	
	public void SendEventFailed(TapjoyEvent tapjoyEvent, string error)
	{
		Debug.Log("C#: SendEventFailed for event: " + tapjoyEvent.GetName() + " with error: " + error);
	}
	
	public void ContentDidAppear(TapjoyEvent tapjoyEvent)
	{
		Debug.Log("C#: ContentDidAppear for event: " + tapjoyEvent.GetName());

	}
	
	public void ContentDidDisappear(TapjoyEvent tapjoyEvent)
	{
		Debug.Log("C#: ContentDidDisappear for event: " + tapjoyEvent.GetName());
		// When the preloaded video content closes, a new event replaces it and is sent with
		// preload enabled, so the next one is ready.
		if (tapjoyEvent.GetName() == directPlayEvent.GetName())
		{
			
			directPlayEvent = new TapjoyEvent("video_unit", this);
			directPlayEvent.EnablePreload(true);
			directPlayEvent.Send();
			
			tapPointsLabel = "Loading next direct play event.";
		}

	}
	
	/// <summary>
	/// Each requested action is marked completed at once, without acting on its type, identifier or
	/// quantity.
	/// </summary>
	public void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest request)
	{
		Debug.Log("C#: DidRequestAction type:" + request.type + ", identifier:" + request.identifier + ", quantity:" + request.quantity);
		
		request.EventRequestCompleted();
		
	}
	#endregion


	private void ExchangeTapPointsToDiamond(int tapPoints)
	{
	}
}
