/*
 * Persistent singleton that runs scene transitions. ChangeScene stores the callbacks and effects
 * and plays an optional out effect. It then parks or destroys the current scene according to the
 * SceneCache option and appends the targets to the history. Finally it either reactivates a cached
 * scene object or additively loads the level named after the last history entry. A loaded
 * SceneBase calls RegisterSceneGameObject from Start, which plays it, makes it current and runs
 * the in effect before the finish callback; mode blocks new changes until that ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Cross;
using Cross.Android.Ad;

public partial class SceneManager : SingletonDontDestroy<SceneManager>
{
	[SerializeField] private GameObject scenePool;
	[SerializeField] private GameObject effectPool;
	[SerializeField] private GameObject initEffect;
	/// <summary>
	/// Acts as a stack of visited scenes: the last entry is the current scene, and BackScene
	/// targets the second-to-last.
	/// </summary>
	[SerializeField] private List<Scene> sceneHistory = new List<Scene>();
	[SerializeField] private List<SceneEffectBase> sceneEffect;
	/// <summary>
	/// Scene objects kept for reuse. Parked ones sit inactive under scenePool.
	/// </summary>
	private List<SceneBase> sceneList = new List<SceneBase>();
	private SceneBase currentScene;
	private SceneManager.Mode mode;
	private Action interval;
	private Action finish;
	private SceneEffect @out;
	private SceneEffect @in;
	private SceneEffectBase currentEffect;
	/// <summary>
	/// Falls back to Scene.Title when there is no instance or the history is empty.
	/// </summary>
	public static Scene CurrentScene {get{return Instance == null || Instance.sceneHistory == null || Instance.sceneHistory.Count <= 0 ? Scene.Title : Instance.sceneHistory[Instance.sceneHistory.Count - 1];}}
	public static bool ExistScene(Scene scene)
	{
		if(Instance == null || Instance.sceneList == null || Instance.sceneList.Count <= 0){return false;}
		for(int i = 0, length = Instance.sceneList.Count; i < length; i++)
		{
			if(Instance.sceneList[i] == null){continue;}
			if(Instance.sceneList[i].Scene == scene)
			{
				return true;
			}
		}
		return false;
	}
	protected void Start()
	{
		if(this.initEffect != null && !this.initEffect.gameObject.activeSelf)
		{
			this.initEffect.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Registers the first cached object whose Scene matches. When nothing matches it does nothing.
	/// </summary>
	public static void RegisterSceneGameObject(Scene scene)
	{
		if(Instance == null || Instance.sceneList == null || Instance.sceneList.Count <= 0){return;}
		for(int i = 0, length = Instance.sceneList.Count; i < length; i++)
		{
			if(Instance.sceneList[i] == null){continue;}
			if(Instance.sceneList[i].Scene == scene)
			{
				RegisterSceneGameObject(Instance.sceneList[i]);
				break;
			}
		}
	}
	public static void RegisterSceneGameObject(SceneBase scene)
	{
		if(Instance == null){return;}
		if(scene == null){return;}
		// Play queues the scene's Initialize to run on its next Update.
		scene.Play();
		// Unity's overloaded == reports destroyed objects as null, so this prunes scene objects
		// that were destroyed elsewhere.
		for(int i = Instance.sceneList.Count - 1; i >= 0; i--)
		{
			if(Instance.sceneList[i] == null)
			{
				Instance.sceneList.RemoveAt(i);
			}
		}
		Instance.currentScene = scene;
		// At most one object per Scene value is cached.
		if(!ExistScene(scene.Scene))
		{
			Instance.sceneList.Add(scene);
		}
		if(Instance.currentScene != null && !Instance.currentScene.gameObject.activeSelf)
		{
			// Unparenting takes a cached scene out from under scenePool before it is shown again.
			Instance.currentScene.gameObject.transform.parent = null;
			Instance.currentScene.gameObject.SetActive(true);
		}
		// Ends the transition: it returns mode to None, runs the finish callback, and puts the in
		// effect back under effectPool.
		Action inAction = () => {
			Instance.mode = SceneManager.Mode.None;
			if(Instance.finish != null)
			{
				Instance.finish();
			}
			if(Instance.currentEffect != null)
			{
				if(Instance.currentEffect.gameObject.activeSelf){Instance.currentEffect.gameObject.SetActive(false);}
				Instance.currentEffect.transform.parent = Instance.effectPool.transform;
				Instance.currentEffect = null;
			}
		};
		// The out effect is pooled at the end of the frame. It is deactivated only if it is not
		// also the in effect that has just started.
		SceneEffectBase oldEffect= Instance.currentEffect;
		CoroutineCustom.WaitForEndOfFrame(() => {
			if(oldEffect != null)
			{
				if(oldEffect.gameObject.activeSelf && oldEffect != Instance.currentEffect){oldEffect.gameObject.SetActive(false);}
				oldEffect.transform.parent = Instance.effectPool.transform;
				oldEffect = null;
			}
		});
		Instance.currentEffect = null;
		bool playSceneEffect = false;
		// Plays the first effect matching the in effect under effectPool's parent, with inAction
		// as its completion callback. If none matches, inAction runs immediately.
		if(Instance.@in != SceneEffect.None && Instance.sceneEffect != null && Instance.sceneEffect.Count > 0)
		{
			for(int i = 0, length = Instance.sceneEffect.Count; i < length; i++)
			{
				if(Instance.sceneEffect[i] == null){continue;}
				if(Instance.sceneEffect[i].SceneEffect == Instance.@in)
				{
					Instance.mode = SceneManager.Mode.In;
					Instance.currentEffect = Instance.sceneEffect[i];
					Instance.currentEffect.transform.parent = Instance.effectPool.transform.parent;
					if(!Instance.currentEffect.gameObject.activeSelf)
					{
						Instance.currentEffect.gameObject.SetActive(true);
					}
					Instance.currentEffect.Play(inAction);
					playSceneEffect = true;
					break;
				}
			}
		}
		if(!playSceneEffect)
		{
			inAction();
		}
	}
	public static void ChangeScene(Scene scene, SceneEffect @out, SceneEffect @in)
	{
		ChangeScene(SceneCache.None, null, null, @out, @in, scene);
	}
	public static void ChangeScene(params Scene[] scene)
	{
		ChangeScene(SceneCache.None, null, null, SceneEffect.None, SceneEffect.None, scene);
	}
	public static void ChangeScene(SceneCache sceneCache, Action interval, Action finish, SceneEffect @out, SceneEffect @in, params Scene[] scene)
	{
		if(Instance == null){return;}
		// A call made while mode is not None, or with no target scenes, is dropped.
		if(Instance.mode != SceneManager.Mode.None || scene == null || scene.Length <= 0){return;}
		AdManager.CloseAll();
		Instance.interval = interval;
		Instance.finish = finish;
		Instance.@out = @out;
		Instance.@in = @in;
		// Runs once the out effect completes, or straight away when there is none.
		Action outAction = () => {
			if(Instance == null){return;}
			Action change = () => {
				if(Instance == null){return;}
				// Destroys every cached scene object, then the current scene as well.
				Action destroy = () => {
					if(Instance.sceneList != null && Instance.sceneList.Count > 0)
					{
						for(int k = Instance.sceneList.Count - 1; k >= 0; k--)
						{
							if(Instance.sceneList[k] == null){continue;}
							GameObjectCustom.Destroy(Instance.sceneList[k].gameObject);
						}
						Instance.sceneList = new List<SceneBase>();
					}
					if(Instance.currentScene != null){DestroySceneObject(Instance.currentScene);}
				};
				// The current scene is parked inactive but stays in sceneList, so it can be
				// reactivated later without reloading.
				if(Instance.currentScene != null)
				{
					Instance.currentScene.gameObject.transform.parent = Instance.scenePool.transform;
					if(Instance.currentScene.gameObject.activeSelf){Instance.currentScene.gameObject.SetActive(false);}
				}
				// For example, with history [Title, Menu, Game], going back to Menu under
				// CurrentHistoryDelete removes Game. Menu then matches the last entry and is
				// skipped, leaving [Title, Menu].
				switch(sceneCache)
				{
					case SceneCache.None:
						break;
					case SceneCache.CurrentDelete:
						DestroySceneObject(Instance.currentScene);
						Instance.sceneHistory.RemoveAt(Instance.sceneHistory.Count - 1);
						break;
					case SceneCache.AllDelete:
						destroy();
						Instance.sceneHistory = new List<Scene>();
						break;
					case SceneCache.CurrentHistoryDelete:
						Instance.sceneHistory.RemoveAt(Instance.sceneHistory.Count - 1);
						break;
					case SceneCache.AllHistoryDelete:
						Instance.sceneHistory = new List<Scene>();
						break;
					case SceneCache.CurrentGameObjectDelete:
						DestroySceneObject(Instance.currentScene);
						break;
					case SceneCache.AllGameObjectDelete:
						destroy();
						break;
				}
				// Mode must be None before the coroutine starts, because ChangeSceneThread quits
				// otherwise.
				Instance.mode = SceneManager.Mode.None;
				for(int j = 0, length = scene.Length; j < length; j++)
				{
					// A target equal to the current last entry is not added again.
					if(Instance.sceneHistory.Count > 0 && Instance.sceneHistory[Instance.sceneHistory.Count - 1] == scene[j]){continue;}
					Instance.sceneHistory.Add(scene[j]);
				}
				if(Instance.interval != null)
				{
					Instance.interval();
				}
				// Unloading after the destroy options frees the assets that the destroyed scenes
				// held.
				Resources.UnloadUnusedAssets();
				Instance.StartCoroutine(ChangeSceneThread());
			};
			if(Instance.currentScene == null)
			{
				change();
			}
			else
			{
				// Gives the outgoing scene its Finish call before it is parked or destroyed.
				Instance.currentScene.Finish();
				change();
			}
		};
		bool playSceneEffect = false;
		// Chooses the out effect the same way the in effect is chosen. Mode Out blocks further
		// changes until outAction runs.
		if(@out != SceneEffect.None && Instance.sceneEffect != null && Instance.sceneEffect.Count > 0)
		{
			for(int i = 0, length = Instance.sceneEffect.Count; i < length; i++)
			{
				if(Instance.sceneEffect[i] == null){continue;}
				if(Instance.sceneEffect[i].SceneEffect == @out)
				{
					Instance.mode = SceneManager.Mode.Out;
					Instance.currentEffect = Instance.sceneEffect[i];
					Instance.currentEffect.transform.parent = Instance.effectPool.transform.parent;
					if(!Instance.currentEffect.gameObject.activeSelf)
					{
						Instance.currentEffect.gameObject.SetActive(true);
					}
					Instance.currentEffect.Play(outAction);
					playSceneEffect = true;
					break;
				}
			}
		}
		if(!playSceneEffect)
		{
			outAction();
		}
	}
	static IEnumerator ChangeSceneThread()
	{
		if(Instance == null || Instance.mode != SceneManager.Mode.None){yield break;}
		// A cached object is reused instead of loading the level again.
		if(ExistScene(CurrentScene))
		{
			RegisterSceneGameObject(CurrentScene);
			yield break;
		}
		Instance.mode = SceneManager.Mode.Loading;
		// The level name is the scene's enum name in lowercase, with ASCII and full-width spaces
		// removed. For example, Scene.Title loads "title".
		AsyncOperation operation = Application.LoadLevelAdditiveAsync(CurrentScene.ToString().ToLower().Replace(" ", string.Empty).Replace("　", string.Empty));
		// Mode stays Loading until the loaded scene registers itself and inAction resets mode.
		while(true)
		{
			yield return null;
			if(operation.isDone){break;}
		}
	}
	public static void BackScene(SceneEffect @out, SceneEffect @in)
	{
		BackScene(SceneCache.CurrentHistoryDelete, null, null, @out, @in);
	}
	public static void BackScene(SceneCache sceneCache, Action interval, Action finish, SceneEffect @out, SceneEffect @in)
	{
		if(Instance == null){return;}
		// Needs at least two history entries, because the target is the one before the current
		// scene.
		if(Instance.sceneHistory == null || Instance.sceneHistory.Count < 2 || Instance.mode != Mode.None){return;}
		Scene scene = Instance.sceneHistory[Instance.sceneHistory.Count - 2];
		ChangeScene(sceneCache, interval, finish, @out, @in, scene);
	}
	/// <summary>
	/// Removes the scene from the cache, clears currentScene if it was that scene, and destroys its
	/// object.
	/// </summary>
	static void DestroySceneObject(SceneBase scene)
	{
		if(scene == null){return;}
		for(int i = Instance.sceneList.Count - 1; i >= 0; i--)
		{
			if(Instance.sceneList[i] != null && Instance.sceneList[i] == scene)
			{
				Instance.sceneList.RemoveAt(i);
			}
		}
		if(Instance.currentScene == scene){Instance.currentScene = null;}
		GameObjectCustom.Destroy(scene.gameObject);
	}
	/// <summary>
	/// Destroys every cached scene except the current one, then leaves both cache and history
	/// holding just the current scene.
	/// </summary>
	public static void CleanCache()
	{
		if(Instance == null){return;}
		if(Instance.sceneList != null && Instance.sceneList.Count > 0)
		{
			for(int i = Instance.sceneList.Count - 1; i >= 0; i--)
			{
				if(Instance.sceneList[i] == null || Instance.sceneList[i] == Instance.currentScene){continue;}
				GameObjectCustom.Destroy(Instance.sceneList[i].gameObject);
			}
			Instance.sceneList = new List<SceneBase>();
		}
		Instance.sceneHistory = new List<Scene>();
		if(Instance.currentScene != null)
		{
			Instance.sceneList.Add(Instance.currentScene);
			Instance.sceneHistory.Add(Instance.currentScene.Scene);
		}
	}
	/// <summary>
	/// None is idle; Out covers the out effect; Loading covers an additive load; In covers the in
	/// effect.
	/// </summary>
	private enum Mode
	{
		None,
		In,
		Loading,
		Out,
	}
}
public partial class SceneManager : SingletonDontDestroy<SceneManager>
{
	/// <summary>
	/// Inspector toggle: ticking it rebuilds sceneEffect from effectPool and then clears itself.
	/// </summary>
	[SerializeField] private bool update;
	protected void OnValidate()
	{
		if(this.update)
		{
			this.update = false;
			RegisterSceneEffect();
		}
	}
	/// <summary>
	/// Children are activated first because GetComponentsInChildren without includeInactive skips
	/// inactive objects. Each collected effect is then deactivated again.
	/// </summary>
	private void RegisterSceneEffect()
	{
		if(this.effectPool == null){return;}
		for(int i = 0, length = this.effectPool.transform.childCount; i < length; i++)
		{
			Transform child = this.effectPool.transform.GetChild(i);
			if(child == null || child.gameObject.activeSelf){continue;}
			child.gameObject.SetActive(true);
		}
		this.sceneEffect = new List<SceneEffectBase>(this.effectPool.gameObject.GetComponentsInChildren<SceneEffectBase>());
		for(int i = 0, length = this.sceneEffect.Count; i < length; i++)
		{
			if(this.sceneEffect[i] == null){continue;}
			this.sceneEffect[i].gameObject.SetActive(false);
		}
	}
}
