/*
 * Sets the panel depth to depthOther while the target is active and to depthNormal otherwise,
 * writing it only when it differs.
 */
using UnityEngine;

public class PanelControll : MonoBehaviour
{
	[SerializeField]
	private GameObject target;
	[SerializeField]
	private UIPanel panel;
	public int depthNormal;
	public int depthOther;

	private void Update()
	{
		if (target.activeSelf)
		{
			if (panel.depth == depthOther) return;

			panel.depth = depthOther;
		}
		else
		{
			if (panel.depth == depthNormal) return;

			panel.depth = depthNormal;
		}
	}
}
