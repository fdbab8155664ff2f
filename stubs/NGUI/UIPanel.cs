// Stand-in for NGUI 3's UIPanel: keeps depth, alpha, clipping and the clip region with its offset.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] protected float mAlpha = 1f;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] protected Vector2 mClipOffset = Vector2.zero;
	[SerializeField] protected Vector4 mClipRegion;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	/// <summary>
	/// Centre of the visible region in the panel's local space.
	/// </summary>
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	/// <summary>
	/// The clip region before the offset: its centre (x, y) and size (z, w) in the panel's local space.
	/// </summary>
	public Vector4 baseClipRegion { get { return mClipRegion; } set { mClipRegion = value; } }

	/// <summary>
	/// The clip offset nearest to offset that keeps the clip region within the content's bounds (the positions of
	/// the panel's children, shown or hidden), or the content within the region where it is smaller. A panel
	/// without a region's size keeps any offset.
	/// </summary>
	public Vector2 WithinContent (Vector2 offset)
	{
		if (mClipRegion.z <= 0f || mClipRegion.w <= 0f) return offset;
		float left = float.MaxValue, bottom = float.MaxValue, right = float.MinValue, top = float.MinValue;
		foreach (Transform child in GetComponentsInChildren<Transform>(true))
		{
			if (child == transform) continue;
			Vector3 p = transform.InverseTransformPoint(child.position);
			left = Mathf.Min(left, p.x);
			right = Mathf.Max(right, p.x);
			bottom = Mathf.Min(bottom, p.y);
			top = Mathf.Max(top, p.y);
		}
		if (left > right) return offset;
		return new Vector2(Within(offset.x, left - mClipRegion.x + mClipRegion.z / 2f, right - mClipRegion.x - mClipRegion.z / 2f),
			Within(offset.y, bottom - mClipRegion.y + mClipRegion.w / 2f, top - mClipRegion.y - mClipRegion.w / 2f));
	}

	static float Within (float value, float a, float b)
	{
		return Mathf.Clamp(value, Mathf.Min(a, b), Mathf.Max(a, b));
	}

	/// <summary>
	/// Moves the object to a local position, shifting its panel's clip offset the other way so the content moves
	/// while the visible region stays put.
	/// </summary>
	public static void MoveTo (GameObject go, Vector3 after)
	{
		Transform t = go.transform;
		Vector3 before = t.localPosition;
		t.localPosition = after;
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
	}
}
