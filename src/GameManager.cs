/// <summary>
/// ゲーム画面のシーン
/// </summary>
public class GameManager : SceneBase
{
    public override Scene Scene
    {
        get { return Scene.Game; }
    }

    /// <summary>プレイ中のステージ 1未満は特別ステージ</summary>
    public static int StageId { get; private set; }

    /// <summary>プレイ中のステージ情報</summary>
    public static StageDto StageDto { get; private set; }

    /// <summary>
    /// ステージを指定してゲーム画面へ
    /// </summary>
    /// <param name="stage">ステージID</param>
    public static void ChangeScene(int stage)
    {
        StageId = stage;
        StageDto = MainDatabaseController.Stage.LoadStageFromStageId(stage);
        SceneManager.ChangeScene(SceneCache.AllDelete, null, null, SceneEffect.ShootingStarFadeOut, SceneEffect.ShootingStarFadeIn, Scene.Game);
    }
}
