/*
 * Destroys this component and its game object when the base Awake returns true and this object
 * isn't the singleton Instance's, leaving one such object in the scene.
 */
using UnityEngine;

namespace Cross
{
	public class UniqueGameobject : Singleton<UniqueGameobject>
	{
		private void Awake ()
		{ 
			if (base.Awake ()) {
				if (gameObject != Instance.gameObject) {
					Destroy (this);
					GameObjectCustom.Destroy (gameObject);
				}
			}
		}
	}
}
