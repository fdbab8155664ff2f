// Stand-in for NGUI 3's UIDragScrollView: a drag on this object moves the scroll view it belongs to.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag (Vector2 delta)
	{
		UIScrollView sv = (scrollView != null) ? scrollView : NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv != null) sv.Drag(delta);
	}
}
