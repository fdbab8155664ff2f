/*
 * Base for scene transition effects. Play(Action) stores the finish callback, arms the per-frame
 * actions and calls the subclass Play. Update then runs In or Out each frame, alternating between
 * successive plays, plus InOut every frame, until Finish clears both actions and invokes the
 * callback.
 */
using UnityEngine;
using System;

/// <summary>
/// シーン遷移エフェクト機能。
/// </summary>
public abstract class SceneEffectBase : MonoBehaviour
{
	#region Events
	/// <summary>
	/// Finish callback.
	/// </summary>
	System.Action finish;
	
	#endregion
	#region Field
	bool @switch;
	System.Action divide;
	System.Action all;
	
	#endregion
	#region Property
	public abstract SceneEffect SceneEffect { get; }
	
	#endregion
	#region Events
	protected abstract void Play();
	
	#endregion
	#region Methods
	public void Play(Action finish)
	{
		this.finish = finish;

		all = () => InOut();

		// The first Play arms Out, the next arms In, and they keep alternating after that.
		if (@switch)
			divide = () => In();
		else
			divide = () => Out();
		@switch = !@switch;
		
		Play();
	}
	
	#endregion
	
	#region Virtual Methods
	protected virtual void Update()
	{
		if (divide != null)
			divide();
		
		if (all != null)
			all();
	}
	
	protected virtual void InOut()
	{
	}

	protected virtual void In()
	{
	}
	
	protected virtual void Out()
	{
	}

	/// <summary>
	/// Finish all effect.
	/// </summary>
	protected virtual void Finish()
	{
		divide = null;
		all = null;

		if (finish != null)
			finish();
	}
	#endregion
}
