/*
 * Stage select button that shows its stage number when enabled and, on click, passes that number
 * to its controller unless the icon shows the off sprite.
 */
using UnityEngine;


public class NewStageButton : MonoBehaviour {

    [SerializeField]
    public NewStageButtonController nsbc;
    [SerializeField]
    public UISprite icon;
    [SerializeField]
    public StageIconStar stageIconStar;
    [SerializeField]
    public GameObject point;
    [SerializeField]
    public UISprite point1;
    [SerializeField]
    public UISprite point2;

    public UILabel label;
    public int star;
    public int stageNumber = 1;

    void OnEnable() {
        label.text = stageNumber.ToString();
    }

    public void OnClick() {
        // The sprite name acts as state: while it reads bt_stage_new_off the click does nothing.
        if(icon.spriteName == "bt_stage_new_off") { return; }
        nsbc.UserMachineMoveStart(stageNumber);
    }

}
