/*
 * Removes the TalkManager speech balloon when this object is clicked.
 */
using UnityEngine;

public class ClickSelecter : MonoBehaviour {

	[SerializeField]
	TalkManager			tm;
	
	void OnClick()
	{
		tm.BaloonDestroy();
	}
}
