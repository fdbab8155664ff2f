/*
 * A fragment that drifts along a given angle for half a second and then flies to a randomly chosen
 * filled slot. On arrival it swaps that slot's animator to the absolute animation, invokes the
 * callback once and destroys itself. Initialize must run before Update, since it sets the timer,
 * the start point and the destination animator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Fragment : MonoBehaviour {

	public UISprite				sprite;
	private int					angle;
	public GameObject			absolute;
	float						firstTimer;
	private float				speed=0.2f;
	private float				aSpeed=1.5f;
	float						time;
	Vector3						target;
	Action						slotAnimStart;
	private bool				firstFlg;
	[SerializeField]
	private Animator			absoluteAnim;
	[SerializeField]
	private Animator			delaultAnim;
	[SerializeField]
	private List<UI2DSprite>	slotList;
	private List<UI2DSprite>	filledSlotList = new List<UI2DSprite>();


	public void Initialize(Action action ,int color ,int angle)
	{
		slotAnimStart=action;
		this.angle=angle;
		target=transform.position;


		// An int range of 0 to 2 gives 0 or 1, so the sprite suffix is empty or "_2" with equal
		// odds.
		int r=UnityEngine.Random.Range(0,2);
		string suffix=string.Empty;
		if(r==0){suffix=string.Empty;}
		if(r==1){suffix="_2";}

		sprite.spriteName= "shirueffects_"+color+suffix;

		float rotation=UnityEngine.Random.Range(-360f,360f);
		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, transform.localRotation.z+rotation));
		float scale=UnityEngine.Random.Range(0.1f,1f);
		transform.localScale=new Vector2(scale,scale);

		firstTimer=5;

		//リスト内の確認
		for(int i=0,iLen=slotList.Count;i<iLen;i++)
		{
			if(slotList[i]==null){continue;}
			if(slotList[i].sprite2D==null){continue;}

			filledSlotList.Add(slotList[i]);
		}

		// If no slot has a sprite2D, the serialized delaultAnim stays the destination.
		if(filledSlotList!=null&&filledSlotList.Count!=0)
		{
			int count=UnityEngine.Random.Range(0,filledSlotList.Count);
			delaultAnim=filledSlotList[count].GetComponent<Animator>();
		}
	}

	void Update ()
	{
		// The timer stops counting once Move has started, which keeps it below 4.5 so Move runs on
		// every later frame.
		if(!firstFlg)
		{
			firstTimer-=Time.deltaTime;
		}

		float angle=this.angle*Mathf.Deg2Rad;
		Vector3 direction=new Vector3(Mathf.Cos(angle),Mathf.Sin(angle),0);
		// While the timer is above 4.5, the fragment drifts at 0.2 units per second for the first
		// half second.
		if (firstTimer > 4.5f)
		{
			transform.position += direction * (speed) * Time.deltaTime;
		}


		if (firstTimer < 4.5f)
		{
			Move();
			if(!firstFlg)
			{
				firstFlg=true;
			}
		}
	}


	private void Move()
	{
		// With aSpeed at 1.5, the interpolation reaches 1 after about 0.67 seconds.
		time+=Time.deltaTime*aSpeed;
		if(time>1f){time=1f;}

		// The lerp starts from the position stored in Initialize, not from where the drift ended.
		transform.position=Vector3.Lerp(target,delaultAnim.transform.position,time);

		if(time>=1)
		{
			// Clearing the controller and disabling the animator before assigning the new
			// controller restarts the animation, even when the slot already had it.
			delaultAnim.runtimeAnimatorController=null;
			delaultAnim.enabled=false;
			delaultAnim.runtimeAnimatorController=absoluteAnim.runtimeAnimatorController;
			delaultAnim.enabled=true;

			if (slotAnimStart != null)
			{
				slotAnimStart();
				slotAnimStart = null;
			}

			Destroy(gameObject);
			time=0;
			
		}
	}

}
