/*
 * Copies runObject's world position onto this object every frame, so this object follows it.
 */
using UnityEngine;

public class ObjectRun : MonoBehaviour {

	[SerializeField]
	private GameObject runObject;

	void Update()
	{
		this.transform.position = this.runObject.transform.position;
	}
}
