/*
 * Toggles the life notification setting stored in PlayerPrefs, updates the button sprite, plays a
 * speech balloon announcing the new state, and tells the push component the flag changed. On
 * enable it only refreshes the sprite and hides the balloon by disabling its animator and scaling
 * it to zero.
 */
using UnityEngine;

public class LifeSwitch : MonoBehaviour {
    
    [SerializeField]
    private UISprite sprite;
    [SerializeField]
    private Animator baloonAnim;
    [SerializeField]
    private UILabel baloonLabel;

    private const string lifeNoticeSave = "lifeNoticeSave";

    public static bool LifeNoticeSave {
        // Stored inverted: 0 or a missing key means on, so notifications default to on, and
        // setting true writes 0.
        get { return PlayerPrefs.GetInt(LifeSwitch.lifeNoticeSave, 0) == 0; }
        set { PlayerPrefs.SetInt(LifeSwitch.lifeNoticeSave, value ? 0 : 1); }
    }

    void OnEnable() {
        LifeNotice();
        baloonAnim.enabled = false;
        baloonAnim.transform.localScale = new Vector3(0,0,0);
    }

    void OnClick() {
        LifeNoticeSave = !LifeNoticeSave;
        LifeNotice2();
        GrowthPushComponent.ChangeNotificationFlag();
    }

    
    void LifeNotice() {
        if(LifeNoticeSave) {
            sprite.spriteName = "bt_life_notice";
        } else {
            sprite.spriteName = "bt_life_notice_off";
        }
    }
    
    void LifeNotice2() {
        if(LifeNoticeSave) {
            if(Utility.Japanese) {
                PlayBaloon("ライフ通知を\nオンにしました");
            } else {
                PlayBaloon("On Life Notification.");
            }
            sprite.spriteName = "bt_life_notice";
        } else {
            if(Utility.Japanese) {
                PlayBaloon("ライフ通知を\nオフにしました");
            } else {
                PlayBaloon("Off Life Notification.");
            }
            sprite.spriteName = "bt_life_notice_off";
        }
    }

    void PlayBaloon(string str) {
        baloonLabel.text = str;
        baloonAnim.enabled = true;
        // Restarts the balloon animation from time 0 on layer 0, so repeated clicks replay it.
        baloonAnim.Play("Talk Baloon", 0, 0f);
    }
}
