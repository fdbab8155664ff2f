/*
 * Holds at most one instantiated model under this transform. Attach with a new prefab destroys the
 * current child and creates the new one as a child with zero local position, identity rotation and
 * unit scale. Passing the same prefab again keeps the existing child, and passing null removes it.
 */
using UnityEngine;

/// <summary>
/// Each unit should have an attachment point class for item attachment points such as sword, shield, and so on.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	
	/// <summary>
	/// The prefab last passed to Attach; Attach compares against it to avoid re-creating the child.
	/// </summary>
	GameObject mPrefab;
	GameObject mChild;
	
	/// <summary>
	/// Instantiate the specified prefab under the current attachment points.
	/// </summary>
	
	public GameObject Attach (GameObject prefab)
	{
		// If the attached geometry is the same, don't do anything
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			if (mChild != null) Destroy(mChild);
			
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
