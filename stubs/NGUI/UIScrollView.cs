// Stand-in for NGUI 3's UIScrollView: which way its panel may move, and the drags that move it.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public Movement movement = Movement.Horizontal;

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	/// <summary>
	/// Moves the panel by a drag of delta (world units) along the allowed axes, shifting its clip offset the
	/// other way so the content moves while the visible region stays put. The region stays within the content, so
	/// a drag past an end stops there.
	/// </summary>
	public void Drag (Vector2 delta)
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = (t.parent != null) ? t.parent.InverseTransformPoint(t.position + (Vector3)delta) : before + (Vector3)delta;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 offset = panel.clipOffset - new Vector2(after.x - before.x, after.y - before.y);
			Vector2 kept = panel.WithinContent(offset);
			after += (Vector3)(offset - kept);
		}
		if (!canMoveHorizontally) after.x = before.x;
		if (!canMoveVertically) after.y = before.y;
		after.z = before.z;
		UIPanel.MoveTo(gameObject, after);
	}
}
