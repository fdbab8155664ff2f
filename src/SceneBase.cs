/*
 * Base for scene roots. Start registers the scene with SceneManager, which calls Play, and Play
 * queues Initialize so the next Update runs it exactly once.
 */
using UnityEngine;
using System;
using Cross;

public abstract class SceneBase : MonoBehaviour
{
	public abstract Scene Scene{get;}
	private Action initialize;
	public virtual void Play()
	{
		this.initialize = () => Initialize();
	}
	public virtual void Finish()
	{
		
	}
	protected virtual void Initialize()
	{
		
	}
	protected virtual void Start()
	{
		SceneManager.RegisterSceneGameObject(this);
	}
	protected virtual void Update()
	{
		if(this.initialize == null){return;}
		this.initialize();
		this.initialize = null;
	}
}
