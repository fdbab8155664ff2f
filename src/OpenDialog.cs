using UnityEngine;

public class OpenDialog : MonoBehaviour
{
	[SerializeField]
	private GameObject dialog;
	[SerializeField]
	private Animator anim;
	[SerializeField]
	private Animator secondAnim;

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
			}
		}
	}

	private void OnValidate()
	{
		anim = dialog.gameObject.GetComponent<Animator>();
	}
}
