/*
 * Destroys its own GameObject when it receives a click message.
 */
using UnityEngine;

public class DestroyMyObject : MonoBehaviour
{
	void OnClick()
	{
		Destroy(gameObject);
	}
}
