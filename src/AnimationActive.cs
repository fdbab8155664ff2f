/*
 * Deactivates its GameObject from SetActive once the current layer-0 animator state has played
 * through (normalizedTime reaches 1). It does nothing while no controller is assigned.
 */
using UnityEngine;

public class AnimationActive : MonoBehaviour {
	public Animator anim;
	protected AnimatorStateInfo animInfo;

	protected void SetActive() {
		if (anim.runtimeAnimatorController != null) {
			animInfo = anim.GetCurrentAnimatorStateInfo (0);
			if (animInfo.normalizedTime >= 1) {
				gameObject.SetActive (false);
			}
		}
	}
}
