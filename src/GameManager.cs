/*
 * The scene for the puzzle game screen. ChangeScene stores the chosen stage id and its stage data
 * in static properties. It then switches to the Game scene with the shooting-star fade effects.
 * When the scene initializes, it reads those statics to set up the board, the back buttons, the
 * tutorial, the skills and the star UI, in that order.
 */
using UnityEngine;

/// <summary>
/// ゲーム画面のシーン
/// </summary>
public class GameManager : SceneBase
{
    /// <summary>盤面</summary>
    [SerializeField]
    private CellManager cellManager;

    /// <summary>スキル</summary>
    [SerializeField]
    private SkillManager skillManager;

    /// <summary>星使用UI管理</summary>
    [SerializeField]
    private RainbowStarControll rainbowStarControll;

    /// <summary>チュートリアル</summary>
    [SerializeField]
    private TutorialManager tutorialManager;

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
        // Loaded before the scene change, so the new scene can read StageDto during its
        // Initialize.
        StageDto = MainDatabaseController.Stage.LoadStageFromStageId(stage);

        // Clears every cached scene before loading the Game scene.
        SceneManager.ChangeScene(SceneCache.AllDelete, null, null, SceneEffect.ShootingStarFadeOut, SceneEffect.ShootingStarFadeIn, Scene.Game);
    }

    /// <summary>
    /// 盤面 (ステージの条件とヘッダーを含む)、チュートリアル、スキル、星の初期化
    /// </summary>
    protected override void Initialize()
    {
        this.cellManager.Initialize();
        // The true argument includes inactive children, so back buttons on hidden panels also get
        // the judge.
        foreach (StageBackButton back in this.GetComponentsInChildren<StageBackButton>(true))
        {
            // This runs after cellManager.Initialize, so each button receives stageJudge as it
            // stands after the board is set up.
            back.stageJudge = this.cellManager.stageJudge;
        }
        // The tutorial gets the static StageId and the board that was already initialized above.
        this.tutorialManager.Initialize(StageId, this.cellManager, null);
        this.skillManager.Initialize();
        this.rainbowStarControll.Initialize();
    }
}
