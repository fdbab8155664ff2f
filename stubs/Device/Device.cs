// Stand-in for the Android device and the maker's Java bridge classes (com.<maker>.utility.UserData, .Dialog,
// .ProgressDialog, .MenuActivity, .UrlScheme, com.<maker>.notification.Notification and
// com.<maker>.analytics.AnalyticsManager, com.<maker>.ad.AdController) that the game reaches through
// AndroidJavaObject. The host sets the device's data, sees the open native dialogs and answers them; scheduled
// notifications, notification, analytics and ad calls and opened URLs are kept in lists. Other apps are installed
// only as the host says (by application name); an opened URL whose scheme names one of them is taken by that app,
// which calls back; otherwise nothing takes it. No ad network is reached, so every ad load fails.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Device
	{
		#region the device's data (set by the host)
		/// <summary> Country of the device's locale, e.g. "JP" (getCountryCode). </summary>
		public static string Country = "JP";
		/// <summary> Country of the SIM contract; empty without a SIM (getCountryCodeSim). </summary>
		public static string SimCountry = string.Empty;
		/// <summary> The app's save folder, the data folder (getSaveStorageDirectory). </summary>
		public static string SaveFolder = string.Empty;
		public static string DeviceId = string.Empty;
		public static string MacAddress = string.Empty;
		public static string Model = string.Empty;
		public static int VersionCode = 1;
		public static string VersionName = "1.0";
		/// <summary> Other apps installed, by application name, e.g. "twitter" (none by default). </summary>
		public static string[] Installed = new string[0];
		/// <summary> The package names of the apps the game asks for, by application name. </summary>
		static readonly Dictionary<string, string> packages = new Dictionary<string, string> {
			{ "com.twitter.android", "twitter" }, { "jp.naver.line.android", "line" } };
		#endregion

		#region what the device shows and keeps
		/// <summary> Open native dialogs, the last one on top. </summary>
		public static readonly List<Dialog> Dialogs = new List<Dialog>();
		/// <summary> Scheduled notifications. </summary>
		public static readonly List<Notification> Notifications = new List<Notification>();
		/// <summary> Notification calls (schedules and cancels): the method name, then its arguments. </summary>
		public static readonly List<string[]> NotificationCalls = new List<string[]>();
		/// <summary> URLs opened through the URL scheme bridge (tweets, LINE messages). </summary>
		public static readonly List<string> Opened = new List<string>();
		/// <summary> Analytics calls: the method name, then its arguments. </summary>
		public static readonly List<string[]> Analytics = new List<string[]>();
		/// <summary> Ad calls ("load ID SETTING VARIANT", "close ID") and the answers sent back ("OnLoadFailure ID"). </summary>
		public static readonly List<string> Ads = new List<string>();

		public class Dialog
		{
			/// <summary> "alert", "progress" or "menu". </summary>
			public string Kind;
			public string Title;
			public string Message;
			public readonly List<Button> Buttons = new List<Button>();
		}

		public class Button
		{
			/// <summary> "positive", "neutral", "negative", or a menu item's number from "1". </summary>
			public string Kind;
			public string Text;
			/// <summary> Name of the GameObject the choice is sent to, its method and the value sent. </summary>
			public string Target;
			public string Method;
			public string Value;
		}

		public class Notification
		{
			public int Id;
			public string Ticker;
			public string Title;
			public string Text;
			/// <summary> When it is due and when it was set, in ms since 1970 (UTC). </summary>
			public long When;
			public long Time;
		}

		/// <summary> Clears what the device shows and keeps, for a new run. </summary>
		public static void Reset()
		{
			Dialogs.Clear();
			Notifications.Clear();
			NotificationCalls.Clear();
			Opened.Clear();
			Analytics.Clear();
			Ads.Clear();
		}

		/// <summary>
		/// Presses a button of the top dialog, chosen by kind ("positive", "neutral", "negative", a menu item's
		/// number) or by its text. The dialog closes and, as the bridge does with UnitySendMessage, the button's
		/// value goes to the method of the GameObject found by name. False when there is no such button.
		/// </summary>
		public static bool Answer(string choice)
		{
			if (Dialogs.Count == 0) return false;
			var dialog = Dialogs[Dialogs.Count - 1];
			var button = dialog.Buttons.Find(b => b.Kind == choice || b.Text == choice);
			if (button == null) return false;
			Dialogs.Remove(dialog);
			if (string.IsNullOrEmpty(button.Target) || string.IsNullOrEmpty(button.Method)) return true;
			var target = GameObject.Find(button.Target);
			if (target != null) target.SendMessage(button.Method, button.Value);
			return true;
		}
		#endregion

		#region the Java bridge classes
		const string Split = "_";

		/// <summary> The bridge classes by their name below the maker's package (com.&lt;maker&gt;.). </summary>
		static readonly Dictionary<string, Func<string, object[], object>> classes = new Dictionary<string, Func<string, object[], object>> {
			{ "utility.UserData", UserData },
			{ "utility.Dialog", AlertDialog },
			{ "utility.ProgressDialog", ProgressDialog },
			{ "utility.MenuActivity", MenuActivity },
			{ "utility.UrlScheme", UrlScheme },
			{ "notification.Notification", NotificationManager },
			{ "analytics.AnalyticsManager", AnalyticsManager },
			{ "ad.AdController", AdController },
		};

		internal static Func<string, object[], object> JavaClass(string className)
		{
			var parts = (className ?? string.Empty).Split('.');
			Func<string, object[], object> javaClass;
			if (parts.Length < 3 || !classes.TryGetValue(string.Join(".", parts.Skip(2)), out javaClass))
			{
				throw new Exception("java.lang.ClassNotFoundException: " + className);
			}
			return javaClass;
		}

		static Exception NoSuchMethod(string method)
		{
			return new Exception("java.lang.NoSuchMethodError: " + method);
		}

		static object UserData(string method, object[] args)
		{
			switch (method)
			{
			case "getCountryCode": return Country;
			case "getCountryCodeSim": return SimCountry;
			case "getDeviceId": return DeviceId;
			case "getMacAddress": return MacAddress;
			case "getDeviceModel": return Model;
			case "getVersionCode": return VersionCode;
			case "getVersionName": return VersionName;
			case "getSaveStorageDirectory":
				return string.IsNullOrEmpty(SaveFolder) || SaveFolder.EndsWith("/") ? SaveFolder : SaveFolder + "/";
			case "isExistApplicationFromApplicationName":
				return Installed.Contains((string)args[0]);
			case "isExistApplicationFromPackageName":
				return packages.TryGetValue((string)args[0], out string application) && Installed.Contains(application);
			}
			throw NoSuchMethod(method);
		}

		/// <summary> show(icon, title, message, 3 x (text, object, method, value), args) </summary>
		static object AlertDialog(string method, object[] args)
		{
			if (method != "show") throw NoSuchMethod(method);
			var dialog = new Dialog { Kind = "alert", Title = (string)args[1], Message = (string)args[2] };
			var kinds = new[] { "positive", "neutral", "negative" };
			var extra = (string)args[15];
			for (int i = 0; i < kinds.Length; i++)
			{
				var text = (string)args[3 + i * 4];
				// Android shows no button without a text.
				if (string.IsNullOrEmpty(text)) continue;
				var value = (string)args[6 + i * 4];
				dialog.Buttons.Add(new Button {
					Kind = kinds[i], Text = text, Target = (string)args[4 + i * 4], Method = (string)args[5 + i * 4],
					Value = string.IsNullOrEmpty(extra) ? value : value + Split + extra
				});
			}
			Dialogs.Add(dialog);
			return null;
		}

		/// <summary> show(icon, title, message) and close(): one progress dialog, closed only by the game. </summary>
		static object ProgressDialog(string method, object[] args)
		{
			switch (method)
			{
			case "show":
				Dialogs.RemoveAll(d => d.Kind == "progress");
				Dialogs.Add(new Dialog { Kind = "progress", Title = (string)args[1], Message = (string)args[2] });
				return null;
			case "close":
				Dialogs.RemoveAll(d => d.Kind == "progress");
				return null;
			}
			throw NoSuchMethod(method);
		}

		/// <summary> Show(texts, icons, objects, methods, split): the items' fields joined by split. </summary>
		static object MenuActivity(string method, object[] args)
		{
			if (method != "Show") throw NoSuchMethod(method);
			var split = new[] { (string)args[4] };
			var texts = ((string)args[0]).Split(split, StringSplitOptions.None);
			var targets = ((string)args[2]).Split(split, StringSplitOptions.None);
			var methods = ((string)args[3]).Split(split, StringSplitOptions.None);
			var menu = new Dialog { Kind = "menu", Title = string.Empty, Message = string.Empty };
			for (int i = 0; i < texts.Length; i++)
			{
				if (string.IsNullOrEmpty(texts[i])) continue;
				menu.Buttons.Add(new Button {
					Kind = (i + 1).ToString(), Text = texts[i],
					Target = i < targets.Length ? targets[i] : string.Empty,
					Method = i < methods.Length ? methods[i] : string.Empty,
					Value = string.Empty
				});
			}
			Dialogs.Add(menu);
			return null;
		}

		/// <summary>
		/// open(url, object, method): an installed app named by the URL's scheme takes it and, back in the game,
		/// the bridge sends the success value ("-1") to the object's method; else nothing takes it and nothing is sent.
		/// </summary>
		static object UrlScheme(string method, object[] args)
		{
			if (method != "open") throw NoSuchMethod(method);
			var url = (string)args[0];
			Opened.Add(url);
			var target = GameObject.Find((string)args[1]);
			if (Installed.Contains(url.Split(':')[0]) && target != null) target.SendMessage((string)args[2], "-1");
			return null;
		}

		static object NotificationManager(string method, object[] args)
		{
			NotificationCalls.Add(new[] { method }.Concat(args.Select(a => a.ToString())).ToArray());
			switch (method)
			{
			case "setNotificationSchedule":
				var id = (int)args[0];
				Notifications.RemoveAll(n => n.Id == id);
				Notifications.Add(new Notification {
					Id = id, Ticker = (string)args[1], Title = (string)args[2], Text = (string)args[3],
					When = (long)args[4], Time = (long)args[5]
				});
				return null;
			case "cancelNotificationSchedule":
				Notifications.RemoveAll(n => n.Id == (int)args[0]);
				return null;
			case "cancelNotificationAll":
			case "cancelNotification":
				// These clear notifications on show; none is ever delivered here.
				return null;
			}
			throw NoSuchMethod(method);
		}

		static object AnalyticsManager(string method, object[] args)
		{
			if (method != "sendScreenView" && method != "sendEvent") throw NoSuchMethod(method);
			Analytics.Add(new[] { method }.Concat(args.Select(a => (string)a)).ToArray());
			return null;
		}

		/// <summary>
		/// load(object, id, setting, variant), show(object, id), close(object, id). As the bridge does with
		/// UnitySendMessage, each answer goes with the id to the named object: a load starts and fails (no ad
		/// network is reached), a show starts and fails, a close starts and succeeds.
		/// </summary>
		static object AdController(string method, object[] args)
		{
			string[] answers;
			switch (method)
			{
			case "load": answers = new[] { "OnLoadStart", "OnLoadFailure" }; break;
			case "show": answers = new[] { "OnShowStart", "OnShowFailure" }; break;
			case "close": answers = new[] { "OnCloseStart", "OnCloseSuccess" }; break;
			default: throw NoSuchMethod(method);
			}
			var id = (string)args[1];
			Ads.Add(method + " " + string.Join(" ", args.Skip(1)));
			var target = GameObject.Find((string)args[0]);
			foreach (var answer in answers)
			{
				Ads.Add(answer + " " + id);
				if (target != null) target.SendMessage(answer, id);
			}
			return null;
		}
		#endregion
	}
}
