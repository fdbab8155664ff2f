/*
 * When clicked, gives Money back to user row 0 for each item whose CellManager use flag is set,
 * then clears that flag.
 */
using UnityEngine;

public class ResetButton2 : MonoBehaviour {
	private UserDto user;

	void OnClick() {
		if(MainDatabaseController.User.Table == null) { return; }
		if(MainDatabaseController.User.Table[0] == null) { return; }
		user = MainDatabaseController.User.Table[0];
        // Refunds are 4, 5 and 6 for items 1 to 3, so with items 1 and 3 used, Money rises by 10.
        if (CellManager.item1Use)
        {
        	user.Money += 4;
            CellManager.item1Use = false;
        }
        if (CellManager.item2Use)
        {
        	user.Money += 5;
            CellManager.item2Use = false;
        }
        if (CellManager.item3Use)
        {
        	user.Money += 6;
            CellManager.item3Use = false;
        }
    }
}
