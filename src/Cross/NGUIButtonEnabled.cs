/*
 * On click, sets an assigned component's enabled flag to a fixed inspector value; does nothing
 * without a component.
 */
using UnityEngine;

namespace Cross
{
	public class NGUIButtonEnabled : MonoBehaviour
	{
		[SerializeField]
		private	MonoBehaviour	monoBehaviour	= null;
		[SerializeField]
		private	bool			_enabled		= false;

		private void OnClick()
		{
			if(monoBehaviour == null)
				return;

			monoBehaviour.enabled	= _enabled;
		}
	}
}
