// Stand-in for NGUI 3's inventory example: a scene's list of base items; every active database is searched by id.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>
	/// The databases of the active objects.
	/// </summary>
	public static InvDatabase[] list
	{
		get
		{
			List<InvDatabase> found = new List<InvDatabase>();
			foreach (InvDatabase db in Object.FindObjectsOfType<InvDatabase>())
				if (db.isActiveAndEnabled) found.Add(db);
			return found.ToArray();
		}
	}

	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem bi in db.items)
				if (bi != null && bi.id == id) return bi;
		return null;
	}
}
