/*
 * Changes to the configured scene when the inherited Android button fires Execute, using the
 * chosen cache mode and out and in effects.
 */
using UnityEngine;

public class AndroidButtonSceneTransition : Cross.Android.AndroidButton
{
	[SerializeField] private Scene scene;
	[SerializeField] private SceneCache cache;
	[SerializeField] private SceneEffect @out;
	[SerializeField] private SceneEffect @in;

	protected override void Execute()
	{
		SceneManager.ChangeScene(cache, null, null, @out, @in, scene);
	}
}
