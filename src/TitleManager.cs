using UnityEngine;

/// <summary>
/// タイトルのシーン
/// </summary>
public class TitleManager : SceneBase
{
	public override Scene Scene { get { return Scene.Title; } }
}
