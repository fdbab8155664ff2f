/*
 * On click, builds an item from a random entry in the first database's list, gives it a random
 * quality and level, and equips it on the assigned equipment. The game item's ID is the entry's
 * position in that list. Nothing happens without equipment or with an empty list.
 */
using UnityEngine;

/// <summary>
/// Sample script showing how to create an item on the fly and equip it.
/// Attach the script to a button you want to press in order to equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;
	
	void OnClick ()
	{
		if (equipment == null) return;
		var list = InvDatabase.list[0].items;

		if (list.Count == 0) return;
		int QUALITYRANGE = 12;
		int index = Random.Range(0, list.Count);
		InvBaseItem bi = list[index];
		InvGameItem item = new InvGameItem(index, bi);

		item.quality = (InvGameItem.Quality)Random.Range(0, QUALITYRANGE);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
