/*
 * Handles a back-button click: it sends an analytics event named after the current scene and
 * returns through SceneManager to the previous history entry.
 */
using UnityEngine;
using Cross.Android;
using Cross.Android.Analytics;
using Cross.Android.Ad;

public class SceneBackButton : MonoBehaviour
{
	[SerializeField] private SceneEffect @out;
	[SerializeField] private SceneEffect @in;
	[SerializeField] private SceneCache sceneCache = SceneCache.CurrentHistoryDelete;
	private bool init = true;
	void OnEnable()
	{
		this.init = true;
	}
	void OnClick()
	{
		// The button fires once per enable, and OnEnable rearms it, so repeated clicks during a
		// transition are ignored.
		if(!this.init){return;}
		this.init = false;
		string id = SceneManager.CurrentScene.ToString();
		AnalyticsManager.SendEvent(id, "Click", id + "_Back");
		SceneManager.BackScene(this.sceneCache, null, null, this.@out, this.@in);
	}
}
