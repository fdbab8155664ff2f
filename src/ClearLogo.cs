/*
 * Shows the clear logo's star bursts. Once the logo animation passes 37% of its normalized time, a
 * burst of 20 copies of effect is spawned whenever a frame-counted timer runs out. Each burst is
 * placed at the next of five x positions.
 */
using UnityEngine;

public class ClearLogo : MonoBehaviour
{
	[SerializeField]
	private GameObject					effect;

	private const float					GenerateRange=60;
	private const int					GenerateMax = 2;
	private float						generateTimer;
	public Animator						anim;
	protected AnimatorStateInfo			animInfo;
	private bool						generateFlg;
	/// <summary>
	/// Starts at -2 and bursts continue while it is at most 2, giving five columns at x = -120,
	/// -60, 0, 60 and 120.
	/// </summary>
	private int							generateCount=-GenerateMax;


	void Update()
	{	
		SetActive();

		// The decrement is per frame, not scaled by time, so after the 0.05 reset a burst comes
		// about every 4 frames.
		generateTimer-=0.013f;
		
		if(generateFlg)
		{
			if(generateCount<=GenerateMax)
			{
				if(generateTimer<0)
				{
					StarGenerate();
					generateTimer=0.05f;
				}
			}
		}
	}
  


	private void SetActive()
	{
		if(anim.runtimeAnimatorController!=null)
		{
			animInfo=anim.GetCurrentAnimatorStateInfo(0);
			if(animInfo.normalizedTime>=0.37f)
			{
				generateFlg=true;
			}
		}
	}

	private void StarGenerate()
	{
		for(int i=0;i<20;i++)
		{
			var star=Instantiate(effect) as GameObject;
			star.transform.parent=effect.transform.parent;
			star.transform.localScale=new Vector3(1,1,1);
			star.transform.localPosition = new Vector3(generateCount * GenerateRange, 0, 0);
			star.gameObject.SetActive(true);
		}

		generateCount++;
	}
}
