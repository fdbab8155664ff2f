// Stand-in for the Unity 4 engine (UnityEngine): the built-in components the scripts use (Camera, colliders,
// Renderer, Rigidbody, Animator, TextMesh, AudioSource), Physics.Raycast against box colliders, and the assets.
// No sound reaches a speaker: an AudioSource records each clip it plays, with its pitch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera looking along +z; world and screen conversions agree both ways.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		/// <summary>
		/// The conversions below never read rect, so a viewport smaller than the screen changes
		/// nothing here, while in Unity the camera's rect sets the pixel area that screen points
		/// are measured in.
		/// </summary>
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float u = UnitsPerPixel;
			return transform.TransformPoint(new Vector3((p.x - Screen.width / 2f) * u, (p.y - Screen.height / 2f) * u, p.z) * 1f);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float u = UnitsPerPixel;
			return new Vector3(l.x / u + Screen.width / 2f, l.y / u + Screen.height / 2f, l.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, -1000f)), transform.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Only BoxCollider overrides this, so a ray never hits any other kind of collider, while
		/// Unity's rays hit every collider shape.
		/// </summary>
		internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override bool Hit(Ray ray, out float distance)
		{
			// The ray in the box's own space, then a slab test against the box.
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9)
				{
					if (os[i] < -hs[i] || os[i] > hs[i]) return false;
					continue;
				}
				float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			if (near > far || far < 0) return false;
			distance = Math.Max(near, 0) * (transform.TransformPoint(d) - transform.TransformPoint(Vector3.zero)).magnitude;
			return true;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			// Every enabled collider on an active object is tested, whatever its layer, while
			// Unity's Raycast without a layer mask skips objects on the Ignore Raycast layer.
			foreach (var c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || !c.Hit(ray, out float d) || d >= best) continue;
				best = d;
				hit.collider = c;
				hit.distance = d;
				hit.point = ray.GetPoint(d);
			}
			return hit.collider != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) * Time.fixedDeltaTime; }
		public void AddForce(Vector3 force) { AddForce(force.x, force.y, force.z); }
		/// <summary>
		/// Gravity and motion are applied in Update, once a frame, and nothing collides, while
		/// Unity moves a rigidbody in its fixed physics steps and stops it at other colliders.
		/// </summary>
		void Update()
		{
			velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
			transform.position += velocity * Time.deltaTime;
		}
	}

	public class RuntimeAnimatorController : Object { }

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}

	/// <summary>Holds a controller and a state; the state's normalizedTime grows one unit a second.</summary>
	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		float time;
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set { controller = value; time = 0f; }
		}
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		/// <summary>
		/// The state name and layer are ignored and only the time is set, while Unity plays the
		/// named state on the given layer.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { time = normalizedTime; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { normalizedTime = time };
		}
		void OnEnable() { time = 0f; }
		void Update() { time += Time.deltaTime * speed; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1f;
		public Color color = Color.white;
	}

	public class ScriptableObject : Object
	{
	}

	public class TextAsset : Object
	{
		byte[] data = new byte[0];
		public TextAsset() { }
		public TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
		public byte[] bytes { get { return data; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
	}

	public class Sprite : Object { }

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { Alpha8 = 1, ARGB4444, RGB24, RGBA32, ARGB32 }

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>Reads a PNG's size from its header; any other bytes fail.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only a PNG header is read and no pixels are decoded, while Unity's LoadImage also
			// accepts JPG data and fills the texture with the image.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>What every source has played, one "clip pitch" a sound.</summary>
		public static readonly List<string> Played = new List<string>();
		public float pitch = 1f;
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) Played.Add(clip.name + " " + pitch.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public int renderQueue = 3000;
		public Color color = Color.white;
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>A curve through its keys, linear between them; an empty curve is 0.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
		public float Evaluate(float t)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
