// Stand-in for NGUI 3's SpringPanel: eases a panel's local position to a target, frame by frame, shifting the
// clip offset the opposite way so the content moves while the visible region stays put.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update ()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		// The remaining distance shrinks by the factor exp(-strength) each second.
		float step = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 after = Vector3.Lerp(before, target, step);

		if (Vector3.Distance(after, target) < 0.1f)
		{
			after = target;
			enabled = false;
		}
		UIPanel.MoveTo(gameObject, after);
	}

	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
