/*
 * Transition with no animation: Play finishes immediately, which invokes the stored finish
 * callback.
 */
using UnityEngine;

public class SceneEffectInitOut : SceneEffectBase
{
	#region Property
	public override SceneEffect SceneEffect { get { return SceneEffect.InitOut; } }
	
	#endregion

	#region override Event
	
	protected override void Play()
	{
		Finish();
		return;
	}
	#endregion
}
