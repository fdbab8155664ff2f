/*
 * Item slot bound to one equipment slot: it shows whatever the equipment holds there, and Replace
 * swaps items through the equipment. With no equipment assigned it shows nothing and hands the
 * offered item back.
 */
using UnityEngine;

/// <summary>
/// Equipment slot implementation.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
