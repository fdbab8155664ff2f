/*
 * Holds the stamina-empty dialog's label and animator. Once CloseFlg is set, each frame checks
 * whether the close animation has reached its end, and then clears the flag and hides the dialog.
 */
using UnityEngine;

public class StaminaEmptyDialog : MonoBehaviour
{

    public UILabel rainbowStarLabel;

    public Animator myAnimator;

    private AnimatorStateInfo animInfo;

    public bool Slot
    {
        get;
        set;
    }
    public bool CloseFlg
    {
        get;
        set;
    }

    void Update()
    {
        if (CloseFlg)
        {
            CloseDialog();
        }
    }

    void CloseDialog()
    {
        if (myAnimator.runtimeAnimatorController != null)
        {
            animInfo = myAnimator.GetCurrentAnimatorStateInfo(0);

            if (animInfo.normalizedTime >= 1.0f)
            {
                CloseFlg = false;
                this.gameObject.SetActive(false);
            }
        }
    }
}
