// Stand-in for NGUI 3's UITweener: a tween factor that runs from 0 to 1 (forward) or back to 0 (reverse) over
// its duration, one step per frame, and stops at the end.
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public float duration = 1f;

	[SerializeField] protected float mFactor = 0f;
	int mDirection = 1;

	public void PlayForward ()
	{
		mDirection = 1;
		enabled = true;
	}

	public void PlayReverse ()
	{
		mDirection = -1;
		enabled = true;
	}

	void Update ()
	{
		float step = (duration > 0f) ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + step * mDirection);
		if ((mDirection > 0) ? mFactor >= 1f : mFactor <= 0f) enabled = false;
	}
}
