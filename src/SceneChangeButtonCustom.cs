/*
 * Holds scene-change settings for a button and runs the change on click or through the Execute
 * override. Every Initialize overload fills the arguments it does not take from the current fields
 * and ends in the eight-argument overload, which stores them all.
 */
using System;
using UnityEngine;
using Cross.Android;

public class SceneChangeButtonCustom : AndroidButton
{
	#region Fields
	public Scene from;
	public Scene to;
	public SceneCache sceneCache = SceneCache.AllDelete;
	public SceneEffect @out = SceneEffect.ShootingStarFadeOut;
	public SceneEffect @in = SceneEffect.ShootingStarFadeIn;
	public int currentStage;
	public int nextStage;
	public StagePlayStatusPuzzleLineCustom stagePlayStatus;
	protected Func<bool> intercept;
	#endregion

	#region Properties
	/// <summary>
	/// Assigning null stores 0.
	/// </summary>
	public virtual int? CurrentStage { get { return this.currentStage; } set { this.currentStage = value.GetValueOrDefault(); } }
	/// <summary>
	/// Values of zero or below are stored as 0 and read back as null. For example, setting -3
	/// stores 0, and the getter then returns null.
	/// </summary>
	public virtual int? NextStage { get { return this.nextStage <= 0 ? (int?)null : this.nextStage; } set { this.nextStage = !value.HasValue || value.Value <= 0 ? 0 : value.Value; } }
	#endregion

	#region Methods
	public virtual void Initialize(int? stage)
	{
		this.Initialize(stage, this.NextStage);
	}

	public virtual void Initialize(int? stage, Func<bool> intercept)
	{
		this.Initialize(this.to, this.sceneCache, this.@out, this.@in, stage, this.NextStage, this.stagePlayStatus, intercept);
	}

	public virtual void Initialize(int? current, int? next)
	{
		this.Initialize(current, next, this.stagePlayStatus);
	}

	public virtual void Initialize(Scene to, int? stage)
	{
		this.Initialize(to, this.sceneCache, this.@out, this.@in, stage, this.NextStage, this.stagePlayStatus, this.intercept);
	}

	public virtual void Initialize(Scene to, int? current, int? next)
	{
		// Passing a next stage raises ReleaseFlg, which makes NewStageButtonController play the
		// unlock effect on the next stage-select load.
		if (next.HasValue) StageSelectManager.ReleaseFlg = true;
		this.Initialize(to, this.sceneCache, this.@out, this.@in, current, next, this.stagePlayStatus, this.intercept);
	}

	public virtual void Initialize(int stage, StagePlayStatusPuzzleLineCustom stagePlayStatus)
	{
		this.Initialize(to, sceneCache, @out, @in, stage, NextStage, stagePlayStatus, intercept);
	}

	public virtual void Initialize(int? current, int? next, StagePlayStatusPuzzleLineCustom stagePlayStatus)
	{
		this.Initialize(to, sceneCache, @out, @in, current, next, stagePlayStatus, intercept);
	}

	public virtual void Initialize(Scene scene, SceneCache sceneCache, SceneEffect @out, SceneEffect @in, int? currentStage, int? nextStage, StagePlayStatusPuzzleLineCustom stagePlayStatus, Func<bool> intercept)
	{
		this.to = scene;
		this.sceneCache = sceneCache;
		this.@out = @out;
		this.@in = @in;
		this.CurrentStage = currentStage;
		this.NextStage = nextStage;
		this.stagePlayStatus = stagePlayStatus;
		this.intercept = intercept;
	}

	protected virtual void OnClick()
	{
		this.ChangeScene(to);
	}

	protected override void Execute()
	{
		this.ChangeScene(to);
	}

	protected virtual void ChangeScene(Scene scene)
	{
		// An intercept that returns true cancels the change and leaves stagePlayStatus untouched.
		if (this.intercept != null && this.intercept()) return;

		switch (scene)
		{
			case Scene.Title:
				SceneManager.ChangeScene(sceneCache, null, null, this.@out, this.@in, scene);
				break;
			case Scene.StageSelect:
				StageSelectManager.ChangeScene(sceneCache, null, null, this.@out, this.@in, scene, this.CurrentStage, this.NextStage);
				break;
			case Scene.Game:
				if (this.CurrentStage.HasValue)
				{
					GameManager.ChangeScene(this.CurrentStage.Value);
				}
				break;
		}

		// Finish is skipped for the two listed generated ids. The reference is cleared in every
		// case, so Finish runs at most once per assignment.
		if (this.stagePlayStatus != null)
		{
			if (Utility.GenerateId != "devuser1" && Utility.GenerateId != "devuser2")
			{
				this.stagePlayStatus.Finish();
			}

			this.stagePlayStatus = null;
		}
	}
	#endregion
}
