/*
 * Updates the gauge star sprites about 1.12 seconds after the gauge is enabled. The first star
 * always turns lit. The second and third turn lit, with an animation, once StarGage.Dimensions
 * reaches their threshold, and otherwise show the unlit sprite.
 */
using UnityEngine;

public class GageStar : MonoBehaviour {

	[SerializeField]
	private UISprite		sprite;
	[SerializeField]
	private Animator		anim;
	[SerializeField]
	private Animator		gageStarAnim;
	[SerializeField]
	private StarGage		starGage;
		private float		firstTimer;



	void OnEnable()
	{
		// The animator is cleared on enable. The sprite name is not reset, so a star that is
		// already lit does not replay its animation.
		anim.runtimeAnimatorController=null;
		anim.enabled=false;
		firstTimer=0.12f;
	}

	void Update()
	{
		firstTimer-=Time.deltaTime;

		// The 0.12 start is already below 1, so GageStar2's x is set to star3PositionY on every
		// frame.
		if(firstTimer<1)
		{
			if(gameObject.name=="GageStar2")
			{
				this.transform.localPosition=new Vector2(starGage.star3PositionY,transform.localPosition.y);
			}
		}


		if(firstTimer<-1)
		{
			if(gameObject.name=="GageStar1")
			{
				if(sprite.spriteName!="star_1")
				{
					sprite.spriteName="star_1";
				}
			}
			else if(gameObject.name=="GageStar2")
			{
				// Because of the sprite-name check, the animation is assigned only on the frame
				// the star switches to lit.
				if(StarGage.Dimensions>=starGage.star3PositionY)
				{
					if(sprite.spriteName!="star_1")
					{
						sprite.spriteName="star_1";
						anim.runtimeAnimatorController=gageStarAnim.runtimeAnimatorController;
						anim.enabled=true;
					}
				}
				else
				{
					if(sprite.spriteName!="star_2")
					{
						sprite.spriteName="star_2";
					}
				}
			}
			else if(gameObject.name=="GageStar3")
			{
				// The third star's threshold is the fixed value 158 rather than a field.
				if(StarGage.Dimensions>=158)
				{
					if(sprite.spriteName!="star_1")
					{
						sprite.spriteName="star_1";
						anim.runtimeAnimatorController=gageStarAnim.runtimeAnimatorController;
						anim.enabled=true;
					}
				}
				else
				{
					if(sprite.spriteName!="star_2")
					{
						sprite.spriteName="star_2";
					}
				}
			}
		

		}


	}
}
