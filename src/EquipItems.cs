/*
 * On start, equips each item ID in itemIDs onto this object's InvEquipment, adding that component
 * if it is missing, then removes this script so it runs only once. Each item found gets a random
 * quality and a level within its base item's range. Unknown IDs log a warning and are skipped.
 */
using UnityEngine;

/// <summary>
/// Sample script showing how to equip several items at once.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;
	
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();
			int QUALITYRANGE = 12;
			
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);
				
				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					// Random.Range with int arguments excludes the maximum, so quality is 0
					// through 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, QUALITYRANGE);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		Destroy(this);
	}
}
