/*
 * Closing the deck editor calls DeckEnd2 while the start dialog is showing, otherwise DeckEnd.
 */
using UnityEngine;

public class DeckCloseButton : MonoBehaviour {

    [SerializeField]
    private GameObject startDialog = null;
    [SerializeField]
    private DeckSelectUfoManager dsuManager = null;

    void OnClick()
    {
        if (startDialog.activeSelf) dsuManager.DeckEnd2();
        else dsuManager.DeckEnd();
    }
}
