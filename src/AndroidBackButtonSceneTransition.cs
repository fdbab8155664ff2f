/*
 * Moves back to the previous scene when the Android back key is pressed, applying the configured
 * out and in effects.
 */
using UnityEngine;

public class AndroidBackButtonSceneTransition : Cross.Android.AndroidButton
{
	[SerializeField] private SceneEffect @out;
	[SerializeField] private SceneEffect @in;
	[SerializeField] private SceneCache cache = SceneCache.CurrentHistoryDelete;

	private void Awake()
	{
		// Unity reports the Android back key as KeyCode.Escape.
		keyCode = KeyCode.Escape;
	}

	protected override void Execute()
	{
		// The default cache mode is CurrentHistoryDelete unless it is changed in the inspector.
		SceneManager.BackScene(cache, null, null, @out, @in);
	}
}
