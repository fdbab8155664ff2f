// Stand-in for NGUI 3's NGUITools: the helpers the scripts call (broadcast, parent search, random range).
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Random integer from min to max, both included.
	/// </summary>
	public static int RandomRange (int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	/// <summary>
	/// The first T on go or on one of its parents, nearest first.
	/// </summary>
	public static T FindInParents<T> (GameObject go) where T : Component
	{
		return go == null ? null : go.GetComponentInParent<T>();
	}

	/// <summary>
	/// Sends the message to the scripts of every active object.
	/// </summary>
	public static void Broadcast (string funcName)
	{
		GameObject[] gos = Object.FindObjectsOfType<GameObject>();

		for (int i = 0; i < gos.Length; ++i)
			if (gos[i] != null && gos[i].activeInHierarchy)
				gos[i].SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}
