/*
 * Two seconds after each enable, swaps myAnim's controller for nextAnim's. This happens only once,
 * because flg is never cleared and later enables restart the timer without swapping again.
 */
using UnityEngine;

public class Ring : MonoBehaviour {
	private float timer;
	private bool flg;
	[SerializeField] private Animator myAnim;
	[SerializeField] private Animator nextAnim;

	void OnEnable() {
		timer = 2.0f;
	}

	void Update() {
		timer -= Time.deltaTime;
		if(timer < 0.0f  && !flg) {
			myAnim.enabled = false;
			myAnim.runtimeAnimatorController = nextAnim.runtimeAnimatorController;
			myAnim.enabled = true;
			flg = true;
		}
	}
}
