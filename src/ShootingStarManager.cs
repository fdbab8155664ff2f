/*
 * Keeps a star template and, through Inst, clones it as a sibling under the template's parent at
 * unit scale, placed at a block's local position and activated.
 */
using UnityEngine;

public class ShootingStarManager : MonoBehaviour
{

    [SerializeField]
    private GameObject shootingStar;

    void Update()
    {

    }

    GameObject Inst(GameObject original, Block cell)
    {
        GameObject obj = Instantiate(original) as GameObject;
        obj.transform.parent = original.transform.parent;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = cell.transform.localPosition;
        obj.gameObject.SetActive(true);
        return obj;
    }
}
