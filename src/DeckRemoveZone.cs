/*
 * Dropping a DeckDragIcon here calls RegisterDeckSlotEmpty with its iconNumber. It then reloads
 * character data before rebuilding the stage-select UFO display from the deck, and reloads again
 * afterwards. Other dragged objects are ignored.
 */
using UnityEngine;

public class DeckRemoveZone : MonoBehaviour {

    [SerializeField]
    private StageSelectUfoManager ssUfoManager = null;

    void OnDrop(GameObject drag)
    {
        DeckDragIcon iconDrag = drag.GetComponent<DeckDragIcon>();

        if (iconDrag != null)
        {
            MainDatabaseController.Character.RegisterDeckSlotEmpty(iconDrag.iconNumber);

            MainDatabaseController.Character.Load();

            if (ssUfoManager != null)
            {
                ssUfoManager.Initialize(MainDatabaseController.Character.LoadCharacterFromDeck());
            }
            MainDatabaseController.Character.Load();
        }
    }
}
