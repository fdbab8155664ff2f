// Stand-in for NGUI 3's UIDrawCall: only its clipping modes, which panels use.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		SoftClip,
	}
}
