/*
 * Fade-out over a UIPanel: Play makes the panel transparent and starts the shooting star, then
 * InOut raises the alpha by speedPerFrame each frame and finishes at 1. Unlike the fade-in
 * version, the star is never told to finish.
 */
using UnityEngine;

public class SceneEffectSceneEffectShootingStarFadeOut : SceneEffectBase
{
	#region Field
	[SerializeField]
	UIPanel panel;
	
	[SerializeField]
	float speedPerFrame;

	[SerializeField]
	SceneEffectShootingStar shootingStar;

	#endregion
	
	#region Property
	public override SceneEffect SceneEffect { get { return SceneEffect.ShootingStarFadeOut; } }
	
	#endregion

	#region override Event
	
	protected override void Play()
	{
		if (panel == null ||
		    speedPerFrame == 0.0f)
		{
			Finish();
		}
		else
		{
			panel.alpha = 0.0f;
		}

		if (shootingStar != null)
			shootingStar.Play();
	}
		
	protected override void InOut()
	{
		base.InOut();
		
		if (panel == null ||
		    speedPerFrame == 0.0f)
		{
			Finish();
		}
		
		panel.alpha += speedPerFrame;
			
		if (panel.alpha >= 1.0f)
		{
			panel.alpha = 1.0f;
			
			Finish();
		}
	}
	#endregion
}
