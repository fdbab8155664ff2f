/*
 * Runs the database update scene. The static ChangeScene stores the controller and switches here,
 * clearing the scene cache. Initialize then starts the controller's update, shows "count / all"
 * progress and fades to nextScene when it finishes. The controller sits in a static field so it
 * survives the scene change, which means ChangeScene must run before this scene initializes.
 */
using UnityEngine;

/// <summary>
/// データベース更新のシーン
/// </summary>
public class UpdateManager : SceneBase
{
	/// <summary>更新するデータベース</summary>
	static MainDatabaseController mainDatabaseController;

	/// <summary>進捗の表示</summary>
	[SerializeField]
	UILabel progressLabel;

	/// <summary>更新後のシーン</summary>
	[SerializeField]
	Scene nextScene = Scene.Title;

	public override Scene Scene
	{
		get { return Scene.Update; }
	}

	/// <summary>
	/// データベースを更新するシーンへ
	/// </summary>
	public static void ChangeScene(MainDatabaseController mainDatabaseController)
	{
		UpdateManager.mainDatabaseController = mainDatabaseController;
		SceneManager.ChangeScene(SceneCache.AllDelete, null, null, SceneEffect.InitOut, SceneEffect.InitIn, Scene.Update);
	}

	/// <summary>
	/// データベースを更新し、終われば次のシーンへ
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();
		mainDatabaseController.Initialize(() => {
			SceneManager.ChangeScene(SceneCache.AllDelete, null, null, SceneEffect.FadeOut, SceneEffect.FadeIn, this.nextScene);
		}, (count, all) => {
			// The label is optional; without it the update still runs but shows no progress.
			if (this.progressLabel != null)
				this.progressLabel.text = count + " / " + all;
		});
	}
}
