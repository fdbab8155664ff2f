// Stand-in for NGUI 3's UIRect: the base of widgets and panels, with the cached transform and object and an alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public GameObject cachedGameObject { get { return gameObject; } }

	public Transform cachedTransform { get { return transform; } }

	public abstract float alpha { get; set; }
}
