/*
 * Item slot bound to one index of a UIItemStorage: it shows the stored item there, and Replace
 * swaps items through the storage. With no storage assigned it shows nothing and returns the
 * offered item unchanged.
 */
using UnityEngine;

/// <summary>
/// Storage slot implementation.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
