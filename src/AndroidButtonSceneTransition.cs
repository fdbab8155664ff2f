using UnityEngine;

public class AndroidButtonSceneTransition : Cross.Android.AndroidButton
{
	[SerializeField] private Scene scene;
	[SerializeField] private SceneCache cache;
	[SerializeField] private SceneEffect @out = null;
	[SerializeField] private SceneEffect @in = null;

	protected override void Execute()
	{
		SceneManager.ChangeScene(cache, null, null, @out, @in, scene);
	}
}
