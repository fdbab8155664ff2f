/*
 * Holds an inspector-assigned list of background prefabs for other components to read.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackGroundParent : MonoBehaviour {

    public List<GameObject> bgGroundPrefabList;
}
