/*
 * Slides the condition dialog down by 20 units per frame until y reaches 30, then snaps it there
 * and enables its animator. About 154 frames after it starts, it closes itself once through the
 * close button.
 */
using UnityEngine;

public class ConditionDialog : MonoBehaviour
{
	[SerializeField]
	private Animator				anim;
	[SerializeField]
	private GameObject 				bg;
	[SerializeField]
	private Animator				downAnim;
	[SerializeField]
	private CloseButtonOriginal		cboOriginal;
	private bool					firstFlg;
	/// <summary>
	/// 2 divided by 0.013 per frame gives the auto-close on roughly the 154th frame. The decrement
	/// is per frame, not per second.
	/// </summary>
	private float					firstTimer=2;					//boundsに入ったら消えないから
	private float					range=0.013f;					
	private const float		Speed=20;

	void Update ()
	{
		if (transform.localPosition.y > 30)
		{
			transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y - Speed);
		}
		else
		{
			anim.enabled=true;
			transform.localPosition = new Vector2(transform.localPosition.x, 30);
		}


		// The background is destroyed once the animator is running the same controller as
		// downAnim.
		if(anim.runtimeAnimatorController==downAnim.runtimeAnimatorController)
		{
			Destroy(bg);
		}
		firstTimer-=range;
		if(!firstFlg)
		{
			if(firstTimer<0)
			{
				cboOriginal.ButtonLead();
				firstFlg=true;
			}
		}
	}
}
