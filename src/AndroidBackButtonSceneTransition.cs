using UnityEngine;

public class AndroidBackButtonSceneTransition : Cross.Android.AndroidButton
{
	[SerializeField] private SceneEffect @out = null;
	[SerializeField] private SceneEffect @in = null;
	[SerializeField] private SceneCache cache = SceneCache.CurrentHistoryDelete;

	private void Awake()
	{
		keyCode = KeyCode.Escape;
	}

	protected override void Execute()
	{
		SceneManager.BackScene(cache, null, null, @out, @in);
	}
}
