/*
 * Hides a skill cut-in once its layer-0 animation has played through, and clears the cell
 * manager's cut-in flag, which makes SkillManager skip skill effects while it is set.
 */
using UnityEngine;

public class CutIn : MonoBehaviour
{

    [SerializeField]
    private CellManager cm;

    [SerializeField]
    private Animator anim;

    private AnimatorStateInfo animInfo;

    void OnEnable()
    {
    }

    void Update()
    {
        if (anim.runtimeAnimatorController != null)
        {
            animInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (animInfo.normalizedTime >= 1.0f)
            {
                cm.skillCutInFlg = false;
                this.gameObject.SetActive(false);
            }
        }
    }
}
