// Stand-in for the Unity 4 engine (UnityEngine): Time (fixed steps), Input (set by the host before a frame),
// Screen, Application (scene loading through the host's builders; OpenURL and Quit recorded), PlayerPrefs (a
// file in the data folder), Resources (what the host registered, else a blank placeholder), Debug, WWW (real HTTP).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get { return time; } }
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		internal static void Reset() { time = 0f; deltaTime = 0f; }
		internal static void Advance(float dt) { deltaTime = dt; time += dt; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27, Menu = 319 }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	/// <summary>The mouse (one finger) and keys, as the host sets them before a frame.</summary>
	public static class Input
	{
		static Vector3 mouse;
		static bool held, down, up;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static TouchPhase phase;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static int touchCount { get { return held || up ? 1 : 0; } }
		public static Touch GetTouch(int index) { return new Touch { position = mouse, phase = phase }; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		/// <summary>The finger goes down at a screen point for the next frame.</summary>
		public static void Press(Vector3 position) { mouse = position; held = down = true; phase = TouchPhase.Began; }
		/// <summary>The held finger moves to a screen point.</summary>
		public static void Move(Vector3 position) { mouse = position; phase = TouchPhase.Moved; }
		/// <summary>The finger leaves the screen on the next frame.</summary>
		public static void Release() { held = false; up = true; phase = TouchPhase.Ended; }
		/// <summary>A key is pressed for the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }

		internal static void EndFrame()
		{
			down = up = false;
			keys.Clear();
			if (held) phase = TouchPhase.Stationary;
		}
		internal static void Reset() { mouse = Vector3.zero; held = down = up = false; keys.Clear(); }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(Engine.DataPath, "StreamingAssets"); } }
		public static string loadedLevelName { get; private set; } = "";
		/// <summary>The URLs opened, in order.</summary>
		public static List<string> OpenedUrls = new List<string>();
		/// <summary>Whether Quit was called.</summary>
		public static bool QuitCalled;

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			loadedLevelName = name;
			return Engine.LoadScene(name);
		}
		public static void OpenURL(string url) { OpenedUrls.Add(url); }
		public static void Quit() { QuitCalled = true; }
		internal static void Reset() { OpenedUrls.Clear(); QuitCalled = false; loadedLevelName = ""; }
	}

	/// <summary>Kept in the data folder, one "key\ttype\tvalue" line each.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = Uri.UnescapeDataString(p[2]);
						values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
					}
				return values;
			}
		}
		internal static void Reload() { values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void Save()
		{
			Directory.CreateDirectory(Engine.DataPath);
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" +
				Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>What the host registered under the path, else a blank placeholder of the asked type (missing art).</summary>
		public static Object Load(string path, Type type)
		{
			if (Engine.Resources.TryGetValue(path, out var found)) return type.IsInstanceOfType(found) ? found : null;
			if (type == typeof(Object) || type == typeof(GameObject) || type.IsAbstract || typeof(Component).IsAssignableFrom(type)) return null;
			var blank = (Object)Activator.CreateInstance(type, true);
			blank.name = Path.GetFileName(path);
			return blank;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		/// <summary>Where the log goes; the host may point it at a writer, or null to drop it.</summary>
		public static TextWriter Out = null;
		public static List<string> Errors = new List<string>();
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Out?.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Log("warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Errors.Add(Convert.ToString(message)); Log("error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float t) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float t, bool depthTest) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c, float t) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c, float t, bool depthTest) { }
		public static void Break() { }
	}

	public sealed class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
	}

	/// <summary>Real HTTP. When ServerOverride is set, the scheme and host of every URL are replaced by it,
	/// so that the game's requests reach the server stand-in on this machine.</summary>
	public sealed class WWW : IDisposable
	{
		public static string ServerOverride;
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> task;
		string failure;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string target = Redirect(url);
			task = Task.Run(async () =>
			{
				var response = form == null ? await client.GetAsync(target) : await client.PostAsync(target, new FormUrlEncodedContent(form.fields));
				string body = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				return body;
			});
		}

		static string Redirect(string url)
		{
			if (string.IsNullOrEmpty(ServerOverride)) return url;
			int start = url.IndexOf("://", StringComparison.Ordinal);
			int path = start < 0 ? -1 : url.IndexOf('/', start + 3);
			return ServerOverride.TrimEnd('/') + (path < 0 ? "/" : url.Substring(path));
		}

		public string url { get; private set; }
		/// <summary>Game time stands still while a request is out: the first look waits for the answer (10 s at most).</summary>
		public bool isDone
		{
			get
			{
				try { task.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { }
				return task.IsCompleted;
			}
		}
		public float progress { get { return isDone ? 1f : 0f; } }
		public string text { get { return isDone && !task.IsFaulted ? task.Result : ""; } }
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (task.IsFaulted) return task.Exception.GetBaseException().Message;
				return failure;
			}
		}
		public void Dispose() { }
	}
}
