/*
 * Holds an inspector-assigned list of NewStageButton prefabs for other components to read.
 */
using UnityEngine;
using System.Collections.Generic;
public class ButtonParent : MonoBehaviour {

    public List<NewStageButton> newStageButtonPrefabList;
}
