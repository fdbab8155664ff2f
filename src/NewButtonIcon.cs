/*
 * Forwards a click on this icon to the linked stage button, so both share one handler.
 */
using UnityEngine;

public class NewButtonIcon : MonoBehaviour {

    [SerializeField]
    private NewStageButton nsButton;

    void OnClick() {
        nsButton.OnClick();
    }
}
