// Stand-in for NGUI 3's inventory example: the base of a slot that shows one item and swaps items through Replace.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace (InvGameItem item);
}
