/*
 * Destroys a slash effect when its layer-0 animation finishes, and drops one entry from the cell
 * manager's slash effect list to keep the count in step with live effects.
 */
using UnityEngine;

public class SlashDestroy : MonoBehaviour
{
    [SerializeField]
    private CellManager cm;

    [SerializeField]
    private Animator anim;

    private AnimatorStateInfo animInfo;

    void Update()
    {
        if (anim.runtimeAnimatorController != null)
        {
            animInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (animInfo.normalizedTime >= 1.0f)
            {
                if (cm.slashEffectList != null && cm.slashEffectList.Count >= 1)
                {
                    // Removes the list's last entry, not necessarily this object.
                    cm.slashEffectList.RemoveAt(cm.slashEffectList.Count - 1);
                }
                Destroy(this.gameObject);
            }

        }
    }

    void OnValidate()
    {
        // Editor hook that fills anim from this object's Animator.
        this.anim = this.gameObject.GetComponent<Animator>();
    }
}
