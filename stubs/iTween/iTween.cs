// Stand-in for the iTween animation library: MoveTo, RotateTo and ScaleTo add an iTween to the target, which waits
// `delay` seconds, eases the chosen axes (keys x, y, z; local or world by `islocal`) to their values over `time`
// seconds, one step per frame, and then sends `oncomplete` to `oncompletetarget` (default: the moved object).
// A new tween of the same kind replaces one that is already running on that object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInBack,
		easeOutBack,
		easeOutBounce,
	}

	enum Kind { Move, Rotate, Scale }

	Kind mKind;
	Hashtable mArgs;
	float mTime = 1f;
	float mDelay = 0f;
	bool mLocal;
	EaseType mEase = EaseType.linear;
	float mElapsed = 0f;
	bool mRunning = false;
	Vector3 mFrom;
	Vector3 mTo;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

	public static void RotateTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	public static void ScaleTo (GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

	static void Launch (GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.mKind == kind && old.mRunning)
			{
				old.enabled = false;
				Destroy(old);
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.mKind = kind;
		tween.mArgs = args;
		if (args.Contains("time")) tween.mTime = System.Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.mDelay = System.Convert.ToSingle(args["delay"]);
		tween.mLocal = args.Contains("islocal") && (bool)args["islocal"];
		if (args.Contains("easetype")) tween.mEase = (EaseType)args["easetype"];
	}

	void Update ()
	{
		if (!mRunning)
		{
			mDelay -= Time.deltaTime;
			if (mDelay > 0f) return;
			Begin();
		}

		mElapsed += Time.deltaTime;
		float percent = (mTime > 0f) ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		Apply(mFrom + (mTo - mFrom) * Ease(mEase, percent));

		if (percent >= 1f)
		{
			enabled = false;
			Destroy(this);
			Complete();
		}
	}

	/// <summary>
	/// Takes the current values as the start and the given axes as the end.
	/// </summary>
	void Begin ()
	{
		mRunning = true;
		Transform t = transform;

		switch (mKind)
		{
		case Kind.Move:   mFrom = mLocal ? t.localPosition : t.position; break;
		case Kind.Rotate: mFrom = mLocal ? t.localEulerAngles : t.eulerAngles; break;
		case Kind.Scale:  mFrom = t.localScale; break;
		}

		mTo = mFrom;
		if (mArgs.Contains("x")) mTo.x = System.Convert.ToSingle(mArgs["x"]);
		if (mArgs.Contains("y")) mTo.y = System.Convert.ToSingle(mArgs["y"]);
		if (mArgs.Contains("z")) mTo.z = System.Convert.ToSingle(mArgs["z"]);

		if (mKind == Kind.Rotate)
		{
			// Turn the short way round.
			mTo.x = mFrom.x + ShortAngle(mTo.x - mFrom.x);
			mTo.y = mFrom.y + ShortAngle(mTo.y - mFrom.y);
			mTo.z = mFrom.z + ShortAngle(mTo.z - mFrom.z);
		}
	}

	void Apply (Vector3 v)
	{
		Transform t = transform;

		switch (mKind)
		{
		case Kind.Move:
			if (mLocal) t.localPosition = v;
			else t.position = v;
			break;
		case Kind.Rotate:
			if (mLocal) t.localRotation = Quaternion.Euler(v);
			else t.rotation = Quaternion.Euler(v);
			break;
		case Kind.Scale:
			t.localScale = v;
			break;
		}
	}

	void Complete ()
	{
		string method = mArgs["oncomplete"] as string;
		if (method == null) return;

		GameObject receiver = mArgs["oncompletetarget"] as GameObject;
		if (receiver == null) receiver = gameObject;
		receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The angle brought into -180 to 180 degrees.
	/// </summary>
	static float ShortAngle (float degrees)
	{
		degrees %= 360f;
		if (degrees > 180f) degrees -= 360f;
		else if (degrees < -180f) degrees += 360f;
		return degrees;
	}

	/// <summary>
	/// Eased progress for linear progress t from 0 to 1; each curve starts at 0 and ends at 1.
	/// </summary>
	static float Ease (EaseType ease, float t)
	{
		const float overshoot = 1.70158f;

		switch (ease)
		{
		case EaseType.easeInBack:
			return t * t * ((overshoot + 1f) * t - overshoot);
		case EaseType.easeOutBack:
			t -= 1f;
			return t * t * ((overshoot + 1f) * t + overshoot) + 1f;
		case EaseType.easeOutBounce:
			// Four falling arcs of a ball, each lower than the last.
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		default:
			return t;
		}
	}
}
