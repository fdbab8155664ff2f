// Stand-in for NGUI 3's UIPanel: keeps depth, alpha, clipping and the clip region's offset.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] protected float mAlpha = 1f;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] protected Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp(value, 0f, 1f); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	/// <summary>
	/// Centre of the visible region in the panel's local space.
	/// </summary>
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}
