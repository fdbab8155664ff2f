/*
 * Turns off its own GameObject once the animator's layer 0 state reaches normalizedTime 1, the end
 * of one play. OnValidate takes anim from the same GameObject.
 */
using UnityEngine;

public class SetFalse : MonoBehaviour {
	[SerializeField] private Animator anim;
	private AnimatorStateInfo animInfo;

	void Update() {
		if(anim.runtimeAnimatorController != null) {
			animInfo = anim.GetCurrentAnimatorStateInfo(0);
			if(animInfo.normalizedTime >= 1.0f) {
				gameObject.SetActive(false);
			}
		}
	}
	private void OnValidate() {
		anim = gameObject.GetComponent<Animator>();
	}
}
