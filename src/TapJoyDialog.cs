/*
 * Shows a rainbow-star reward message that includes getNum by cloning this dialog under the parent
 * of the given object, centered at unit scale, then activating the clone.
 */
using UnityEngine;

public class TapJoyDialog : MonoBehaviour {
    [SerializeField]
    public UILabel rainbowStarGetLabel;

    public void TapJoyRainbowStarGet( int getNum, GameObject go ) {
        string message = "レインボースターを\n" + getNum + "個入手しました";
        rainbowStarGetLabel.text = message;

        GameObject copy = Instantiate( this.gameObject ) as GameObject;
        copy.transform.parent = go.transform.parent;
        copy.transform.localScale = new Vector3( 1f, 1f, 1f );
        copy.transform.localPosition = new Vector3( 0f, 0f, 0f );
        copy.GetComponent<TapJoyDialog>().rainbowStarGetLabel.text = message;
        copy.gameObject.SetActive( true );
    }
}
