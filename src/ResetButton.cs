/*
 * When clicked, clears the three CellManager item-use flags and leaves the user's Money unchanged.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour {
	void OnClick() {
        CellManager.item1Use = false;
        CellManager.item2Use = false;
        CellManager.item3Use = false;
    }
}
