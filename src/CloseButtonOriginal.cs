/*
 * Closes a dialog. When both animators are set, it swaps in the second animator's controller and
 * waits for that animation to finish before deactivating the dialog. Otherwise it closes at once.
 * Closing can also clear the manager's pause and skill-use flags.
 */
using UnityEngine;

public class CloseButtonOriginal : MonoBehaviour {

	[SerializeField]
	private CellManager		cm;
	[SerializeField]
	public GameObject				dialog;
	[SerializeField]
	private bool					pause;
	[SerializeField]
	private Animator				anim;
	[SerializeField]
	private Animator				secondAnim;
	[SerializeField]
	private StageSelectManager		ssm;
	private AnimatorStateInfo		animInfo;
	public bool						skillFlg;					//スキルの一時停止用


	private bool					closeFlg;

	void OnEnable () {
		closeFlg = false;
	}
	
	void OnClick () {
	
		ButtonLead();
	}

	/// <summary>
	/// Fills anim from the dialog each time a value changes in the Inspector, so any anim assigned
	/// by hand is overwritten.
	/// </summary>
	private void OnValidate()	// Inspectorで値が変更された時に呼ばれる
	{
		if(dialog == null) return;

		this.anim = dialog.gameObject.GetComponent<Animator>();
	}

	void Update()
	{
		if (closeFlg)
		{
			if (anim.runtimeAnimatorController != null)
			{
				animInfo = anim.GetCurrentAnimatorStateInfo(0);
				//アニメーションが終わったら閉じる
				if (animInfo.normalizedTime >= 1.0f)
				{
					if (dialog != null)
					{
						if(pause)
						{
							cm.PauseFlg=false;
						}



					// Closing the dialog named "Condition Dialog" also sets the manager's
					// FirstFlg.
					if(dialog.name=="Condition Dialog")
					{
						cm.FirstFlg=true;
					}

						dialog.SetActive(false);
					}
				}
			}
		}
	}

	public void ButtonLead()
	{
		if (secondAnim != null && anim != null)
		{
			if(dialog.name=="Start Dialog")
			{
				ssm.UfoStartBack();
			}
			// Reusing anim with the second controller replaces its animation. Update then watches
			// it for completion.
			anim.runtimeAnimatorController=secondAnim.runtimeAnimatorController;
			closeFlg = true;
		}
		else
		{
			if (dialog != null)
			{
				if(pause)
				{
					cm.PauseFlg=false;
				}
				dialog.SetActive(false);
			}
		}

		if(skillFlg)
		{
			cm.skillUsingFlg=false;
		}
	}
}
