// Stand-in for the Unity 4 engine: the host's entry points and the frame loop. The host (player/, tests/)
// calls Engine.Reset(dataFolder), registers scene builders and resources, and runs frames with Engine.Step().
// Messages are called by reflection whatever their access: Awake, OnEnable, Start (before the first Update),
// Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit. Time steps are fixed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds of game time a frame lasts.</summary>
		public const float FrameTime = 1f / 30f;

		internal static List<GameObject> Objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static List<KeyValuePair<string, AsyncOperation>> pendingScenes = new List<KeyValuePair<string, AsyncOperation>>();
		internal static Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		static bool away;
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>The data folder: Application.persistentDataPath, where PlayerPrefs are saved.</summary>
		public static string DataPath { get; private set; } = System.IO.Path.GetTempPath();
		/// <summary>Frames run since the reset.</summary>
		static int FrameCount;
		/// <summary>Errors thrown by the scripts' messages and coroutines (Unity logs them and goes on).</summary>
		public static List<Exception> Errors = new List<Exception>();

		/// <summary>Destroys every object and starts afresh on the data folder.</summary>
		public static void Reset(string dataPath)
		{
			foreach (var go in Objects.ToArray()) MarkDestroyed(go);
			Objects.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			sceneBuilders.Clear();
			pendingScenes.Clear();
			Resources.Clear();
			Errors.Clear();
			DataPath = dataPath;
			FrameCount = 0;
			away = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			Application.Reset();
			Random.seed = Environment.TickCount;
		}

		/// <summary>Registers what Application.LoadLevelAdditiveAsync(name) builds.</summary>
		public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }
		/// <summary>Registers what Resources.Load(path) returns.</summary>
		public static void RegisterResource(string path, Object asset) { Resources[path] = asset; }

		internal static AsyncOperation LoadScene(string name)
		{
			var op = new AsyncOperation();
			pendingScenes.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		/// <summary>Runs one frame; none while the app is away.</summary>
		public static void Step()
		{
			if (away) return;
			Time.Advance(FrameTime);
			FrameCount++;
			foreach (var scene in pendingScenes.ToArray())
			{
				pendingScenes.Remove(scene);
				// A requested scene is built whole at the start of the next frame, and its
				// operation is done within that frame, while in Unity an async load may take
				// several frames.
				if (sceneBuilders.TryGetValue(scene.Key, out var build)) Guard(build);
				else Debug.LogError("Level '" + scene.Key + "' couldn't be loaded");
				scene.Value.isDone = true;
			}
			StartPending();
			// No FixedUpdate is sent at any point in the frame, unlike Unity, which calls it on
			// each fixed time step.
			foreach (var c in Live()) if (c.started) Send(c, "Update", null);
			Resume(y => !(y is WaitForEndOfFrame));
			StartPending();
			foreach (var c in Live()) if (c.started) Send(c, "LateUpdate", null);
			Resume(y => y is WaitForEndOfFrame);
			foreach (var d in pendingDestroy.ToArray())
				if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
		}

		/// <summary>Runs frames for the given game seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0, n = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime)); i < n; i++) Step();
		}

		/// <summary>The app leaves (true) or returns (false): OnApplicationPause to every active script.</summary>
		public static void Pause(bool paused)
		{
			away = paused;
			foreach (var c in Live()) Send(c, "OnApplicationPause", paused);
		}
		/// <summary>The app ends: OnApplicationQuit to every active script, then every object goes (OnDisable, OnDestroy) and the PlayerPrefs are written.</summary>
		public static void Quit()
		{
			foreach (var c in Live()) Send(c, "OnApplicationQuit", null);
			foreach (var root in Roots()) DestroyNow(root);
			PlayerPrefs.Save();
		}

		static List<Component> Live()
		{
			var list = new List<Component>();
			foreach (var go in Objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
						if ((!(c is Behaviour b) || b.enabled) && !c.destroyed && c.awoken) list.Add(c);
			return list;
		}

		static void StartPending()
		{
			for (int guard = 0; guard < 10; guard++)
			{
				var list = Live().Where(c => !c.started).ToList();
				if (list.Count == 0) return;
				foreach (var c in list)
				{
					if (c.started || c.destroyed || c is Behaviour b && !b.enabled || !c.gameObject.activeInHierarchy) continue;
					c.started = true;
					Send(c, "Start", null);
				}
			}
		}

		/// <summary>Awake and OnEnable for a component added to an active object.</summary>
		internal static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake", null);
			}
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable", null);
		}

		/// <summary>Awake and OnEnable through a new active hierarchy.</summary>
		internal static void Activate(GameObject go)
		{
			if (go.activeInHierarchy) ActiveChanged(go, true);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (go.destroyed) return;
			foreach (var c in go.components.ToArray())
			{
				if (active) Wake(c);
				else if (c is Behaviour b && b.enabled && c.awoken && !c.destroyed)
				{
					Send(c, "OnDisable", null);
					StopCoroutines(c as MonoBehaviour);
				}
			}
			foreach (var child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
		}

		internal static void ScheduleDestroy(Object o, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) ActiveChanged(go, false);
				go.transform.SetParentRaw(null);
				SendDestroy(go);
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				if (c is Behaviour b && b.enabled && c.awoken && c.gameObject.activeInHierarchy) Send(c, "OnDisable", null);
				if (c.awoken) Send(c, "OnDestroy", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void SendDestroy(GameObject go)
		{
			foreach (var c in go.components.ToArray()) if (c.awoken) Send(c, "OnDestroy", null);
			foreach (var child in go.transform.children.ToArray()) SendDestroy(child.gameObject);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			Objects.Remove(go);
			foreach (var child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}

		/// <summary>The path of an object from its root: "Root/Child/Name".</summary>
		public static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		/// <summary>The live root objects, in the order they were made.</summary>
		public static GameObject[] Roots() { return Objects.Where(o => !o.destroyed && o.transform.parent == null).ToArray(); }

		internal static MethodInfo Method(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			if (methods.TryGetValue(key, out var found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			return methods[key] = found;
		}

		/// <summary>Calls a message on a script; true when it has the method.</summary>
		internal static bool Send(Component c, string name, object value)
		{
			var m = Method(c.GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Fail(e.InnerException); }
			return true;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Fail(e); }
		}

		static void Fail(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour host, IEnumerator routine)
		{
			var co = new Coroutine { host = host, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour host)
		{
			if (host == null) return;
			foreach (var co in coroutines) if (ReferenceEquals(co.host, host)) co.stopped = true;
		}

		static void Advance(Coroutine co)
		{
			try
			{
				if (co.routine.MoveNext())
				{
					co.waiting = co.routine.Current;
					co.resumeAt = co.waiting is WaitForSeconds w ? Time.time + w.seconds : 0f;
					co.frame = FrameCount;
					return;
				}
			}
			catch (Exception e) { Fail(e); }
			co.finished = true;
			coroutines.Remove(co);
		}

		static void Resume(Func<object, bool> which)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.finished) continue;
				if (co.stopped || co.host.destroyed || !co.host.gameObject.activeInHierarchy)
				{
					co.finished = true;
					coroutines.Remove(co);
					continue;
				}
				if (!which(co.waiting) || !Ready(co)) continue;
				Advance(co);
			}
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waiting)
			{
				case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-4f;
				case WaitForEndOfFrame _: return true;
				case AsyncOperation op: return op.isDone;
				case Coroutine inner: return inner.finished;
				case WWW www: return www.isDone;
				default: return co.frame < FrameCount;
			}
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour host;
		internal IEnumerator routine;
		internal object waiting;
		internal float resumeAt;
		internal int frame;
		internal bool finished, stopped;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// No fixed physics step runs here, so a routine yielding this resumes like one yielding null,
	/// in the pass after the next frame's Update, while Unity resumes it after the next
	/// FixedUpdate.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}
