// Stand-in for NGUI 3's UIInput: keeps the entered text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] protected string mValue = "";

	public string value { get { return mValue; } set { mValue = value; } }
}
