/*
 * Handles a click by moving to the configured scene through SceneManager.ChangeScene with the
 * cache and effect options set in the inspector. Subclasses override OnClickExecute to do
 * something else.
 */
using UnityEngine;
using Cross.Android;
using Cross.Android.Analytics;
using Cross.Android.Ad;

public class SceneChangeButton : MonoBehaviour
{
	[SerializeField] protected Scene scene;
	[SerializeField] protected SceneCache sceneCache;
	[SerializeField] protected SceneEffect @out;
	[SerializeField] protected SceneEffect @in;
	private bool init = true;
	void OnEnable()
	{
		this.init = true;
	}
	protected void OnClick()
	{
		// Once clicked, the button stays inert until OnEnable runs again.
		if(!this.init){return;}
		this.init = false;
		this.OnClickExecute();
	}
	protected virtual void OnClickExecute()
	{
		SceneManager.ChangeScene(this.sceneCache, null, null, this.@out, this.@in, this.scene);
	}
}
