// Stand-in for NGUI 3's UIWidget: keeps colour, depth, size and pivot; draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	// In this order: pivot % 3 is the column (left, centre, right), pivot / 3 the row (top, middle, bottom).
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	/// <summary>
	/// Left, bottom, right and top of the widget's rectangle around its pivot, in local units.
	/// </summary>
	public Vector4 drawingDimensions
	{
		get
		{
			float left = -((int)mPivot % 3) * 0.5f * mWidth;
			float bottom = -(1f - ((int)mPivot / 3) * 0.5f) * mHeight;
			return new Vector4(left, bottom, left + mWidth, bottom + mHeight);
		}
	}

	public void SetDimensions (int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}

	/// <summary>
	/// There is no art to take a pixel size from, so the size stays as it is.
	/// </summary>
	public void MakePixelPerfect () { }
}
