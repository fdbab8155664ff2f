/*
 * Fade-in transition: Play makes the sprite fully opaque, and each frame InOut lowers its alpha by
 * speedPerFrame. Once alpha reaches zero it is clamped to 0 and the effect finishes. A missing
 * sprite or a zero speed finishes at once.
 */
using UnityEngine;

public class SceneEffectFadeIn : SceneEffectBase
{
	#region Field
	[SerializeField]
	UISprite sprite;
	
	[SerializeField]
	float speedPerFrame;
	
	#endregion
	
	#region Property
	public override SceneEffect SceneEffect { get { return SceneEffect.FadeIn; } }
	
	#endregion

	#region override Event
	
	protected override void Play()
	{
		if (sprite == null ||
		    speedPerFrame == 0.0f)
		{
			Finish();
			return;
		}
		
		sprite.alpha = 1.0f;
	}
		
	protected override void InOut()
	{
		base.InOut();
		
		if (sprite == null ||
		    speedPerFrame == 0.0f)
		{
			Finish();
		}
		
		sprite.alpha -= speedPerFrame;
		
		if (sprite.alpha <= 0.0f)
		{
			sprite.alpha = 0.0f;
			Finish();
		}
	}
	#endregion
}
