/*
 * Opens an assigned dialog when clicked. If both animators are set, it first gives the first
 * animator the second's controller.
 */
using UnityEngine;

/// <summary>
/// ダイアログを開くボタン
/// </summary>
public class OpenButtonOriginal : MonoBehaviour {

	[SerializeField]
	public GameObject				dialog;
	[SerializeField]
	private Animator				anim;
	[SerializeField]
	private Animator				secondAnim;

	void OnClick () {

		ButtonTap();
	}

	/// <summary>
	/// ダイアログを開く
	/// </summary>
	public void ButtonTap()
	{
		if (dialog == null) return;

		// The controller is copied only when both animators are assigned.
		if (secondAnim != null && anim != null)
		{
			anim.runtimeAnimatorController = secondAnim.runtimeAnimatorController;
		}
		dialog.SetActive(true);
	}
}
