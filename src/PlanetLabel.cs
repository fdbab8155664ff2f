/*
 * Calls the inherited SetActive once per frame.
 */
using UnityEngine;

public class PlanetLabel : AnimationActive
{
	public UILabel label;

	private void Update()
	{
		this.SetActive();
	}
}
