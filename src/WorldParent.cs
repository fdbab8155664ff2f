/*
 * Holds a public list of world prefab GameObjects and has no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ワールドのプレハブを持つ
/// </summary>
public class WorldParent : MonoBehaviour
{
    public List<GameObject> worldPrefabList;
}
