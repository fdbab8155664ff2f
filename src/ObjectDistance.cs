/*
 * Logs, every frame, the absolute difference between the local y positions of the two objects.
 */
using UnityEngine;

public class ObjectDistance : MonoBehaviour
{
	[SerializeField]
	private GameObject object1;
	[SerializeField]
	private GameObject object2;

	private void Update()
	{
		Debug.Log(Mathf.Abs(object1.transform.localPosition.y - object2.transform.localPosition.y));
	}
}
