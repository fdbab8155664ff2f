/// <summary>
/// データベース更新のシーン
/// </summary>
public class UpdateManager : SceneBase
{
    public override Scene Scene
    {
        get { return Scene.Update; }
    }

    /// <summary>
    /// データベースを更新するシーンへ
    /// </summary>
    public static void ChangeScene(MainDatabaseController mainDatabaseController)
    {
    }
}
