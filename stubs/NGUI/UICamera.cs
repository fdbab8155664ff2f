// Stand-in for NGUI 3's UICamera: the host (player, tests) delivers touches through Tap and Drag, and the touched
// objects' scripts get NGUI's messages: OnPress(bool), OnClick, OnDrag(Vector2), OnDrop(GameObject).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	const int dragSteps = 3;

	/// <summary>
	/// Press and release on go: OnPress(true), OnPress(false), then OnClick.
	/// </summary>
	public static void Tap (GameObject go)
	{
		if (!IsTouchable(go)) return;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
	}

	/// <summary>
	/// Press on from, drag it over to `to` and release there: OnPress(true) and OnDrag(delta) to from,
	/// OnDrop(from) to `to`, then OnPress(false) to from. The deltas are world units and add up to the way.
	/// </summary>
	public static void Drag (GameObject from, GameObject to)
	{
		if (!IsTouchable(from)) return;
		Notify(from, "OnPress", true);
		Vector2 delta = (to.transform.position - from.transform.position) / dragSteps;
		for (int i = 0; i < dragSteps; ++i) Notify(from, "OnDrag", delta);
		if (IsTouchable(to)) Notify(to, "OnDrop", from);
		Notify(from, "OnPress", false);
	}

	/// <summary>
	/// A touch finds an active object, and only through an enabled collider when it has one.
	/// </summary>
	static bool IsTouchable (GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		return c == null || c.enabled;
	}

	static void Notify (GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
