/*
 * Opens a dialog on click when the dialog is inactive, and can pause the CellManager. When a
 * second Animator is set, the dialog's animator controller is swapped to it before the dialog is
 * shown.
 */
using UnityEngine;

public class OpenDialog : MonoBehaviour
{
	[SerializeField]
	private GameObject dialog;
	[SerializeField]
	private Animator anim;
	[SerializeField]
	private Animator secondAnim;
	[SerializeField]
	private CellManager cm;
	[SerializeField]
	private bool pause;

	private void OnClick()
	{
		if (dialog != null)
		{
			if (!dialog.activeSelf)
			{
				if (secondAnim != null && anim != null)
				{
					anim.runtimeAnimatorController = secondAnim.runtimeAnimatorController;
					dialog.SetActive (true);
				}
				else
				{
					dialog.SetActive (true);
				}
				if (pause)
				{
					// Applied only when the pause box is ticked in the inspector.
					cm.PauseFlg = true;
				}
			}
		}
	}

	private void OnValidate()
	{
		if (dialog != null)
		{
			// Editor-only helper that fills anim from the dialog's own Animator.
			anim = dialog.gameObject.GetComponent<Animator>();
		}
	}
}
