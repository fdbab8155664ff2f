/*
 * Logs this object's world position every frame.
 */
using UnityEngine;

public class PositionLog : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		Debug.Log(this.transform.position);
	}
}
