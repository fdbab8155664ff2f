// Stand-in for NGUI 3's UIPanel: keeps depth, alpha, clipping and the clip region's offset.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] protected float mAlpha = 1f;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] protected Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	/// <summary>
	/// Centre of the visible region in the panel's local space.
	/// </summary>
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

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
