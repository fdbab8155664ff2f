// Stand-in for NGUI 3's UICenterOnChild: springs the enclosing scroll view so that a child sits in the middle of
// the panel's visible region.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;

	public void CenterOn (Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		UIPanel panel = (sv != null) ? sv.GetComponent<UIPanel>() : null;
		if (panel == null || target == null) return;

		// The target's distance from the visible region's centre, in the panel's space.
		Transform pt = panel.cachedTransform;
		Vector3 offset = pt.InverseTransformPoint(target.position);
		offset.x -= panel.clipOffset.x;
		offset.y -= panel.clipOffset.y;
		offset.z = 0f;
		if (!sv.canMoveHorizontally) offset.x = 0f;
		if (!sv.canMoveVertically) offset.y = 0f;

		SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, springStrength);
	}
}
