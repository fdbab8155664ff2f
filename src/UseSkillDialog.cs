/*
 * Holds the use-skill dialog's character sprite, its name and description labels, and its
 * animator. When CloseFlg is set, it hides the dialog as soon as the layer-0 animation reaches
 * normalized time 1.
 */
using UnityEngine;

public class UseSkillDialog : MonoBehaviour
{

    public UI2DSprite ui2dSprite;
    public UILabel nameLabel;
    public UILabel descriptionLabel;

    public Animator myAnimator;

    private AnimatorStateInfo animInfo;

    public bool CloseFlg
    {
        get;
        set;
    }

    // Update is called once per frame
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
