// The start: the host's part and no more. It makes the boot objects that the first scene would hold, registers
// a builder for each scene name, sets the game going, and runs frames on the commands it is given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
	public class Options
	{
		/// <summary>The data folder: the player's database, PlayerPrefs and saved files.</summary>
		public string DataFolder = "run";
		/// <summary>The device's country.</summary>
		public string Country = "JP";
		/// <summary>Where the game's requests go (the server stand-in); null: the host starts one on a free port.</summary>
		public string Server;
		/// <summary>The shipped database's version (the controller's serialized version).</summary>
		public int DatabaseVersion = 11;
		/// <summary>The seed of the engine's random numbers, for a repeatable run; null: from the clock.</summary>
		public int? Seed;
		/// <summary>Other apps installed on the device, by application name (e.g. "twitter").</summary>
		public string[] Apps = new string[0];
		/// <summary>The folder holding database_jp.sql and database_en.sql.</summary>
		public string SqlFolder = Path.Combine(AppContext.BaseDirectory, "data");
	}

	public class Host : IDisposable
	{
		public Options Options { get; private set; }
		public GameServer.Server Server { get; private set; }
		public GameObject UiRoot { get; private set; }
		public Camera Camera { get; private set; }

		public Host(Options options)
		{
			Options = options;
			Directory.CreateDirectory(options.DataFolder);
			string data = Path.GetFullPath(options.DataFolder) + Path.DirectorySeparatorChar;
			Engine.Reset(data);
			if (options.Seed.HasValue) UnityEngine.Random.seed = options.Seed.Value;
			Screen.width = 480;
			Screen.height = 800;
			Device.Reset();
			foreach (var (_, records) in recorded) records.Clear();
			Device.Country = options.Country;
			Device.SaveFolder = data;
			Device.DeviceId = "device-" + Math.Abs(data.GetHashCode());
			Device.Model = "Android";
			Device.Installed = options.Apps;
			if (options.Server == null)
			{
				Server = new GameServer.Server { Output = File.AppendText(Path.Combine(data, "server.log")), UsersFile = Path.Combine(data, "server-users.txt") };
				options.Server = "http://127.0.0.1:" + Server.Start(0) + "/";
			}
			WWW.ServerOverride = options.Server;
			Scenes.Register(this);
			Boot.Build(this);
		}

		/// <summary>Runs one command line; returns what it prints.</summary>
		public string Run(string line)
		{
			string output = Execute(line);
			WriteRecords();
			return output;
		}

		string Execute(string line)
		{
			var words = Words(line);
			if (words.Length == 0) return "";
			switch (words[0])
			{
				case "wait":
					Engine.Run(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
					return "";
				case "tap":
					UICamera.Tap(Require(words[1]));
					Engine.Step();
					return "";
				case "drag":
					UICamera.Drag(Require(words[1]), Require(words[2]));
					Engine.Step();
					return "";
				case "trace":
					Trace(words.Skip(1).ToArray());
					return "";
				case "key":
					Input.PressKey(words[1] == "menu" ? KeyCode.Menu : KeyCode.Escape);
					Engine.Step();
					return "";
				case "pause":
					Engine.Pause(true);
					Engine.Step();
					return "";
				case "resume":
					Engine.Pause(false);
					Engine.Step();
					return "";
				case "answer":
					Device.Answer(words[1]);
					Engine.Step();
					return "";
				case "show":
					return Show();
				case "stage":
					OpenStage(int.Parse(words[1]));
					Engine.Step();
					return "";
				default:
					return "unknown command: " + words[0] + "\n";
			}
		}

		/// <summary>The host's debug entry: opens a stage (releasing it first if the player has not yet).</summary>
		static void OpenStage(int stage)
		{
			if (MainDatabaseController.Stage.LoadStageFromStageId(stage) == null) MainDatabaseController.Stage.ReleaseStage(stage, stage);
			GameManager.ChangeScene(stage);
		}

		/// <summary>The words of a command; a path with spaces is quoted, or is the rest of a tap's line.</summary>
		static string[] Words(string line)
		{
			var words = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")
				.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
			if (words.Length > 2 && words[0] == "tap" && !line.Contains('"')) return new[] { "tap", line.Trim().Substring(4).Trim() };
			return words;
		}

		GameObject Require(string path)
		{
			var go = Find(path);
			if (go == null) throw new ArgumentException("no active object " + path);
			return go;
		}

		/// <summary>An active object by its path from its root, or else by its name.</summary>
		public static GameObject Find(string path)
		{
			GameObject byName = null;
			foreach (var root in Engine.Roots())
				foreach (var go in Active(root))
				{
					string full = Engine.PathOf(go);
					if (full == path || full.EndsWith("/" + path)) return go;
					if (byName == null && go.name == path) byName = go;
				}
			return byName;
		}

		static IEnumerable<GameObject> Active(GameObject go)
		{
			if (!go.activeInHierarchy) yield break;
			yield return go;
			foreach (Transform child in go.transform)
				foreach (var c in Active(child.gameObject)) yield return c;
		}

		/// <summary>Press on the first board cell (column,row) and hold it a frame, move through the others, release.</summary>
		void Trace(string[] cells)
		{
			for (int i = 0; i < cells.Length; i++)
			{
				var xy = cells[i].Split(',');
				var cell = Scenes.BoardCell(int.Parse(xy[0]), int.Parse(xy[1]));
				if (cell == null) throw new ArgumentException("no board cell " + cells[i]);
				Vector3 point = Camera.WorldToScreenPoint(cell.transform.position);
				if (i == 0) { Input.Press(point); Engine.Step(); } else Input.Move(point);
				Engine.Step();
			}
			Input.Release();
			Engine.Step();
		}

		/// <summary>
		/// The active objects not scaled to zero (or driven by an enabled Animator, whose clip would scale them) as
		/// an indented tree with what each shows (an Animator: its controller's name), then the open native
		/// dialogs, the opened URLs and whether the app quit.
		/// </summary>
		public string Show()
		{
			var text = new StringBuilder();
			foreach (var root in Engine.Roots()) Show(root, 0, text);
			foreach (var d in Device.Dialogs)
				text.Append("dialog ").Append(d.Kind).Append(": ").Append(d.Title).Append(" / ").Append(d.Message)
					.Append(" [").Append(string.Join(" | ", d.Buttons.Select(b => b.Kind + " " + b.Text))).Append("]\n");
			foreach (var url in Application.OpenedUrls) text.Append("opened ").Append(url).Append('\n');
			if (Application.QuitCalled) text.Append("app quit\n");
			return text.ToString();
		}

		/// <summary>What the device and the SDK stand-ins record, by the kind device.log gives it.</summary>
		static readonly (string Kind, IList Records)[] recorded = {
			("analytics", Device.Analytics), ("ad", Device.Ads), ("url scheme", Device.Opened),
			("notification", Device.NotificationCalls), ("push", GrowthPush.Records),
			("billing", GoogleIAB.Records), ("facebook", FB.Records), ("tapjoy", TapjoyPlugin.Records),
			("play games", GooglePlayGames.PlayGamesPlatform.Records), ("sound", AudioSource.Played) };

		/// <summary>How many records of each kind are in device.log.</summary>
		readonly Dictionary<string, int> writtenRecords = new Dictionary<string, int>();

		/// <summary>
		/// Appends to device.log in the data folder what the device and the SDK stand-ins recorded since the last
		/// command, one "KIND: ..." line each (as server.log holds the server's requests).
		/// </summary>
		void WriteRecords()
		{
			var text = new StringBuilder();
			foreach (var (kind, records) in recorded)
			{
				writtenRecords.TryGetValue(kind, out int written);
				for (int i = written; i < records.Count; i++)
					text.Append(kind).Append(": ").Append(records[i] is string[] words ? string.Join(" ", words) : records[i]).Append('\n');
				writtenRecords[kind] = records.Count;
			}
			if (text.Length > 0) File.AppendAllText(Path.Combine(Options.DataFolder, "device.log"), text.ToString());
		}

		static void Show(GameObject go, int depth, StringBuilder text)
		{
			var animator = go.GetComponent<Animator>();
			if (!go.activeInHierarchy || (go.transform.localScale == Vector3.zero && (animator == null || !animator.enabled))) return;
			text.Append(new string(' ', depth * 2)).Append(go.name);
			var label = go.GetComponent<UILabel>();
			if (label != null) text.Append(" \"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
			var sprite = go.GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) text.Append(" [").Append(sprite.spriteName).Append(']');
			var sprite2D = go.GetComponent<UI2DSprite>();
			if (sprite2D != null && sprite2D.sprite2D != null) text.Append(" [").Append(sprite2D.sprite2D.name).Append(']');
			var mesh = go.GetComponent<TextMesh>();
			if (mesh != null) text.Append(" \"").Append(mesh.text).Append('"');
			if (animator != null && animator.runtimeAnimatorController != null)
				text.Append(" <").Append(animator.runtimeAnimatorController.name).Append('>');
			text.Append('\n');
			foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, text);
		}

		internal void SetUi(GameObject root, Camera camera)
		{
			UiRoot = root;
			Camera = camera;
		}

		public void Dispose()
		{
			Engine.Quit();
			Engine.Reset(Path.GetTempPath());
			Server?.Stop();
			Server?.Output.Dispose();
			WWW.ServerOverride = null;
		}
	}
}
