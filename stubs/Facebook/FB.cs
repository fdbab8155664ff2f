/*
 * Stand-in for the Facebook SDK's static entry point (FB) and its result type (FBResult).
 * Facebook cannot be reached here: Init completes on a later frame, the user is never logged in,
 * and every Login, AppRequest, Feed and API call answers on a later frame with an FBResult
 * carrying an Error. Each call is recorded in Records (e.g. "Init", "Login", "Feed").
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook;

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult(string text, string error)
	{
		this.Text = text;
		this.Error = error;
	}
}

public class FB
{
	private const string NotAvailable = "Facebook is not available";

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }
	}

	public static readonly List<string> Records = new List<string>();

	public static bool IsLoggedIn { get { return false; } }
	public static string UserId { get { return string.Empty; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
	{
		Records.Add("Init");
		if (onInitComplete != null)
			FacebookLater.Call(() => onInitComplete());
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		Records.Add("Login");
		Fail(callback);
	}

	public static void Logout()
	{
		Records.Add("Logout");
	}

	public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		Records.Add("AppRequest");
		Fail(callback);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		Records.Add("Feed");
		Fail(callback);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		Records.Add("API");
		Fail(callback);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
	{
		Records.Add("API");
		Fail(callback);
	}

	private static void Fail(FacebookDelegate callback)
	{
		if (callback != null)
			FacebookLater.Call(() => callback(new FBResult(null, NotAvailable)));
	}
}
