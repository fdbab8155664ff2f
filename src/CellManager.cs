/*
 * Runs the puzzle board for one stage by turning mouse input into press, drag and release handling
 * on the board's cells. TouchBlock runs on each call before any input is read: it applies
 * first-touch item effects, checks the special-stage time, runs the mate-check pass armed by a
 * release, and counts down the chain timer. It then returns an event kind together with the
 * raycast cell, and blocks input while paused or while the tutorial wants a click. A drag builds
 * holdCellList, a path of adjacent blocks of one type, with one chain sprite in chainList between
 * each neighbouring pair, and the drag can be shortened by backtracking. On release
 * BlockBreakJudge reads the finished path and breaks it when it holds at least three blocks. Pause
 * state also pauses or resumes play-time tracking, and the game-over count and MosBom value are
 * kept in PlayerPrefs.
 */
using Cross.Android.Ad;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲーム画面のセルを管理するクラス
/// </summary>
public partial class CellManager : CellManagerBase
{
    // Constants

    /// <summary>
    /// マップの大きさ
    /// </summary>
    private const int MapSize = 7;
    /// <summary>
    /// セルの列の間隔 (初期位置)
    /// </summary>
    private const int ColumnPitch = 57;
    /// <summary>
    /// 始点補正1
    /// </summary>
    private const int Correct1 = -2;
    /// <summary>
    /// 始点補正2
    /// </summary>
    private const int Correct2 = 6;
    /// <summary>
    /// ブロック消せるか判定する数
    /// </summary>
    private const int BreakNumber = 3;
    /// <summary>
    /// 4マッチ出来るか判定する数
    /// </summary>
    private const int SpecialNumber = 4;
    /// <summary>
    /// セルの行の間隔の半分 (偶数の列のずれ、縦のチェーンの位置)
    /// </summary>
    private const float HalfRowPitch = 32.7f;
    /// <summary>
    /// 横と斜めのチェーンの横の位置
    /// </summary>
    private const float ChainOffsetX = 29f;
    /// <summary>
    /// 表示のスコアがこれより離れていたら大きく数え上げる
    /// </summary>
    private const int FastCountGap = 500;
    /// <summary>
    /// ダイアログの移動に使うタイム
    /// </summary>
    private const float disTime = 0.013f;
    /// <summary>
    /// 射撃星の移動最大X値
    /// </summary>
    private const float SsMaxX = 800.0f;
    /// <summary>
    /// 射撃星の移動最小X値
    /// </summary>
    private const float SsMinX = 260.0f;
    /// <summary>
    /// 射撃星の移動最大Y値
    /// </summary>
    private const float SsMaxY = 1000.0f;
    /// <summary>
    /// 射撃星の移動最小Y値
    /// </summary>
    private const float SsMinY = -355.0f;
    /// <summary>
    /// GameOver回数を記憶するKey
    /// </summary>
    private const string GameOverSave = "GameOverSave";
    /// <summary>
    /// MosBomの値を記憶するKey
    /// </summary>
    private const string MosBomSave = "MosBomSave";
    // SerializeField

    /// <summary>
    /// 広告
    /// </summary>
    [SerializeField]
    private AdControllerCustom adController;

    /// <summary>
    /// 広告アイコン
    /// </summary>
    [SerializeField]
    private GameObject adIcon;

    /// <summary>
    /// ホールドしてるキューブのリスト
    /// </summary>
    [SerializeField]
    List<Cell> holdCellList;

    /// <summary>
    /// キューブの間にチェーンを管理していそうなリスト
    /// </summary>
    [SerializeField]
    List<UISprite> chainList;

    /// <summary>
    /// ホールドしているキューブの一時保存用リスト
    /// </summary>
    [SerializeField]
    List<Cell> tempCellList;

    /// <summary>
    /// UFOのリスト
    /// </summary>
    [SerializeField]
    List<UFO> ufoList;

    [SerializeField]
    List<Animator> rainbowAnimList;

    [SerializeField]
    List<GameObject> characterActionList;
    /// <summary>
    /// カメラ
    /// </summary>
    [SerializeField]
    UICamera cam;

    /// <summary>
    /// 射撃星のキラキラエフェクト
    /// </summary>
    [SerializeField]
    LightEffect twinkle;

    /// <summary>
    /// UFO
    /// </summary>
    [SerializeField]
    UFO ufo;

    /// <summary>
    /// スキルマネージャー
    /// </summary>
    [SerializeField]
    SkillManager skillManager;

    /// <summary>
    /// 星1
    /// </summary>
    [SerializeField]
    private Star star1;

    /// <summary>
    /// 星2
    /// </summary>
    [SerializeField]
    private Star star2;

    /// <summary>
    /// 星3
    /// </summary>
    [SerializeField]
    private Star star3;

    /// <summary>
    /// UFO用ホールドブロック
    /// </summary>
    [SerializeField]
    private Fragment fragment;

    /// <summary>
    /// エイリアンダイアログ
    /// </summary>
    [SerializeField]
    AlienGetDialog alienGetDialog;

    /// <summary>
    /// 星使用UI管理
    /// </summary>
    [SerializeField]
    RainbowStarControll rainbowStarControll;

    /// <summary>
    /// チュートリアル時に使う指のGameObjectを入れている
    /// </summary>
    [SerializeField]
    private UI2DSprite howToSprite;

    /// <summary>
    ///チュートリアル英語
    /// </summary>
    [SerializeField]
    private UI2DSprite howToSpriteEn;

    /// <summary>
    /// 残り回数カウンター
    /// </summary>
    [SerializeField]
    private MovesLabelColor movesLabelColor;

    /// <summary>
    /// 蚊
    /// </summary>
    [SerializeField]
    private MosquiteEffect mosEffect;

    /// <summary>
    /// Its controller is swapped onto a block's Animator whenever that block joins the held path,
    /// both for the first block and for each block added after it.
    /// </summary>
    [SerializeField]
    private Animator blockAnim1;

    /// <summary>
    /// Its controller is swapped onto a block's Animator when the block leaves the held path by
    /// backtracking, and onto every held block on release.
    /// </summary>
    [SerializeField]
    private Animator blockAnim2;

    [SerializeField]
    private Animator blockAnim3;

    [SerializeField]
    private Animator increaseAnim;

    [SerializeField]
    private Animator rainbowAnim;

    [SerializeField]
    private Animator rockAnim;

    [SerializeField]
    private Animator rainbowOriginalAnim;

    [SerializeField]
    private Animator NoneAnim;

    /// <summary>
    /// Passed to ChainBlockCheck together with chainBlock2 and chainBlock3 once the chain timer
    /// runs out after a release.
    /// </summary>
    [SerializeField]
    private Animator chainBlock1;

    [SerializeField]
    private Animator chainBlock2;

    [SerializeField]
    private Animator chainBlock3;

    /// <summary>
    /// SlashとRingの入れ物
    /// </summary>
    [SerializeField]
    GameObject slashContainer;

    /// <summary>
    /// SlashとRingの入れ物
    /// </summary>
    [SerializeField]
    GameObject ringContainer;

    /// <summary>
    /// Armed on every release and cleared in TouchBlock once chainTimer drops below zero, which is
    /// when the delayed MateCheck(true) runs.
    /// </summary>
    [SerializeField]
    private bool chainFlg;

    /// <summary>
    /// Reset to 5 seconds on each release and reduced by Time.deltaTime on every TouchBlock call.
    /// It keeps falling below zero between releases, but it only triggers anything while chainFlg
    /// is set.
    /// </summary>
    [SerializeField]
    private float chainTimer;

    /// <summary>
    /// ゲーム開始時にタイトル部分が出るダイアログ
    /// </summary>
    [SerializeField]
    GameObject conditionDialog;

    /// <summary>
    /// キューブとキューブの間に出て来るDummy
    /// </summary>
    [SerializeField]
    GameObject CellDummy;
    /// <summary>
    /// クリアダイアログ
    /// </summary>
    [SerializeField]
    GameObject clearDialog;

    /// <summary>
    /// ゲームオーバーダイアログ
    /// </summary>
    [SerializeField]
    GameObject gameOverDialog;

    /// <summary>
    /// コンティニューダイアログ
    /// </summary>
    [SerializeField]
    GameObject continueDialog;

    /// <summary>
    /// スラッシュ
    /// </summary>
    [SerializeField]
    GameObject slash;

    /// <summary>
    /// スラッシュDummy
    /// </summary>
    [SerializeField]
    GameObject slashEffect;

    /// <summary>
    /// ポーズダイアログ
    /// </summary>
    [SerializeField]
    GameObject pauseDialog;

    /// <summary>
    /// タッチされたキューブの部分に出て来るダミー
    /// </summary>
    [SerializeField]
    GameObject touchEffect;

    /// <summary>
    /// リング
    /// </summary>
    [SerializeField]
    GameObject ringEffect;

    /// <summary>
    /// ポーズ中に触れないように用のダミー
    /// </summary>
    [SerializeField]
    GameObject pauseGuard;

    /// <summary>
    /// エイリアンゲット中や条件ダイアログ出て来てる時に触れないように用のダミー
    /// </summary>
    [SerializeField]
    GameObject alienGuard;

    /// <summary>
    /// 　背景のオレンジの部分
    /// </summary>
    [SerializeField]
    GameObject colorEffect2;

    /// <summary>
    /// ゲーム開始時のチュートリアルのダイアログの時に作られ  ゲーム終了時に消えるスキップボタン
    /// </summary>
    [SerializeField]
    GameObject tutorialSkipButton;

    /// <summary>
    /// クリア時のダイアログの中のボタン
    /// </summary>
    [SerializeField]
    GameObject resultButtonParent;

    /// <summary>
    /// ゲームオーバー時のダイアログの中のボタンの親
    /// </summary>
    [SerializeField]
    GameObject resultGameOverButtonParent;
    /// <summary>
    /// 壁
    /// </summary>
    [SerializeField]
    GameObject levelUnderWall;

    /// <summary>
    /// ゲーム開始時に出るダイアログ
    /// </summary>
    [SerializeField]
    GameObject levelUpDialog;

    /// <summary>
    /// 残り回数のEffect
    /// </summary>
    [SerializeField]
    GameObject mosBomDialog;

    /// <summary>
    /// 燃料ゲージ親
    /// </summary>
    [SerializeField]
    GameObject gaugeParent;

    /// <summary>
    /// 残り回数、コンティニュー時に出るダミー
    /// </summary>
    [SerializeField]
    GameObject sateliteWing;

    /// <summary>
    /// 人工衛星のDummy
    /// </summary>
    [SerializeField]
    GameObject dummySatelite;

    /// <summary>
    /// 頭脳体のDummy
    /// </summary>
    [SerializeField]
    GameObject dummyOct;

    /// <summary>
    /// 特定のブロックを使うと表示されるエフェクト
    /// </summary>
    [SerializeField]
    GameObject kabiEffect;

    /// <summary>
    /// 背景のオレンジの部分
    /// </summary>
    [SerializeField]
    GameObject colorEffect;

    /// <summary>
    /// ものに付いて生成されるDummy
    /// </summary>
    [SerializeField]
    GameObject dummyHallBlock;

    /// <summary>
    /// UFOに付いて生成されるDummy
    /// </summary>
    [SerializeField]
    GameObject dummyUFOBlock;

    /// <summary>
    /// かわらないブロックに付いて生成されるDummy
    /// </summary>
    [SerializeField]
    GameObject dummyRockClose;

    /// <summary>
    /// ⁠爆弾に付いて生成されるDummy
    /// </summary>
    [SerializeField]
    GameObject dummyBomb;

    /// <summary>
    /// ⁠(特定部分拡大)爆弾に付いて生成されるDummy
    /// </summary>
    [SerializeField]
    GameObject dummyBomb2;

    /// <summary>
    /// 残り回数縮小アニメーションのDummy
    /// </summary>
    [SerializeField]
    GameObject movesRepairLabel;

    /// <summary>
    /// 復帰ボタン押した時に出てくるキラキラ上から降ってくやつ
    /// </summary>
    [SerializeField]
    GameObject perfectionWall;

    /// <summary>
    /// クリアダイアログのつぎのステージボタン
    /// </summary>
    [SerializeField]
    GameObject clearNextButton;

    /// <summary>
    /// 色依存ブロック消した時に出てくるDummy
    /// </summary>
    [SerializeField]
    GameObject dummyBlockColorChange;

    /// <summary>
    /// スラッシュのビームが画面に出て来る時のDummy
    /// </summary>
    [SerializeField]
    GameObject dummySlash;

    /// <summary>
    /// リングが画面に出て来る時のDummy
    /// </summary>
    [SerializeField]
    GameObject dummyRing;

    /// <summary>
    /// 射撃星のキラキラ
    /// </summary>
    [SerializeField]
    GameObject dummyTwinkle;

    /// <summary>
    /// 黒いチェーンのSprite
    /// </summary>
    [SerializeField]
    UISprite chainObject;

    /// <summary>
    /// ミニ射撃星
    /// </summary>
    [SerializeField]
    UISprite miniTarget;

    /// <summary>
    /// 上のタイトルの背景となるSprite
    /// </summary>
    [SerializeField]
    UISprite headerSprite;

    /// <summary>
    /// 条件の横に付いているLabel
    /// </summary>
    [SerializeField]
    UILabel conditionLabel;

    /// <summary>
    /// 条件の横に付いているLabel
    /// </summary>
    [SerializeField]
    UILabel conditionMovesLabel;

    /// <summary>
    /// 残り回数Label
    /// </summary>
    [SerializeField]
    UILabel movesLabel;

    /// <summary>
    /// 現在のスコアLabel
    /// </summary>
    [SerializeField]
    UILabel scoreLabel;

    /// <summary>
    /// 目標スコアLabel
    /// </summary>
    [SerializeField]
    UILabel targetScoreLabel;

    /// <summary>
    /// ポイント加算時に、得たスコアを一瞬だけ表示させるLabel
    /// </summary>
    [SerializeField]
    UILabel pointLabel;

    /// <summary>
    /// コンボLabel
    /// </summary>
    [SerializeField]
    UILabel comboLabel;

    /// <summary>
    /// 警告ダイアログのメッセージを表示させるLabel
    /// </summary>
    [SerializeField]
    UILabel messageLabel;

    /// <summary>
    /// リザルトスコア
    /// </summary>
    [SerializeField]
    UILabel resultScoreLabel;

    /// <summary>
    /// リザルトハイスコア
    /// </summary>
    [SerializeField]
    UILabel resultHighScoreLabel;

    /// <summary>
    /// 上に記載されてるステージNumber
    /// </summary>
    [SerializeField]
    UILabel resultStageLabel;

    /// <summary>
    /// 星のNumberLabel
    /// </summary>
    [SerializeField]
    UILabel rainbowStarNumLabel;

    [SerializeField]
    UILabel stageNumLabel;

    [SerializeField]
    UILabel shuffleLabel;

    [SerializeField]
    UILabel movesNameLabel;

    /// <summary>
    /// カットイン画像のSprite
    /// </summary>
    [SerializeField]
    UI2DSprite cutIn;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　タコリアン
    /// </summary>
    [SerializeField]
    GameObject takolianEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　人間もどき
    /// </summary>
    [SerializeField]
    GameObject ningenmodokiEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　　スター・キャット
    /// </summary>
    [SerializeField]
    GameObject starCatEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　蚊コリアン
    /// </summary>
    [SerializeField]
    GameObject mosquirianEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　　ティビコリアン
    /// </summary>
    [SerializeField]
    GameObject tivirianEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　　イエローマン
    /// </summary>
    [SerializeField]
    GameObject yellowManEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　　カエリアン
    /// </summary>
    [SerializeField]
    GameObject kaerianEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　トマトリアン
    /// </summary>
    [SerializeField]
    GameObject tomatorianEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　飛魚リアン
    /// </summary>
    [SerializeField]
    GameObject imorianEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　ヒトリアン
    /// </summary>
    [SerializeField]
    GameObject aborianEffect;

    /// <summary>
    /// ゲーム終了時に使うエフェクト　ダークロード
    /// </summary>
    [SerializeField]
    GameObject darkLordEffect;

    /// <summary>
    /// Play-time tracker. FirstBreak starts it with the stage id and version, and the PauseFlg
    /// setter pauses and resumes it. When it is null, no tracking happens and pausing only sets the
    /// flag.
    /// </summary>
    [SerializeField]
    StagePlayStatusPuzzleLineCustom stagePlayStatus;

    /// <summary>
    /// ポーズダイアログの中のステージセレクトに戻るボタン
    /// </summary>
    [SerializeField]
    SceneChangeButtonCustom pauseToStageSelect;

    /// <summary>
    /// ゲームオーバーダイアログの中のステージセレクトに戻るボタン
    /// </summary>
    [SerializeField]
    SceneChangeButtonCustom gameOverToStageSelect;

    /// <summary>
    /// クリアダイアログの中のステージセレクトに戻るボタン
    /// </summary>
    [SerializeField]
    SceneChangeButtonCustom clearToStageSelect;

    /// <summary>
    /// クリアダイアログの中の次ステージに進むボタン
    /// </summary>
    [SerializeField]
    SceneChangeButtonCustom clearToNextStage;

    /// <summary>
    /// クリアロゴ
    /// </summary>
    [SerializeField]
    GameObject clearLogo;

    /// <summary>
    /// キューブが置かれてる場所をindex番号で渡して、その場所にキューブが入けば
    /// Cellを返す 無ければ Null
    /// </summary>
    public Cell[,] cellArray;

    /// <summary>
    /// スラッシュのDummyを格納してるリスト
    /// </summary>
    public List<GameObject> slashEffectList;

    /// <summary>
    /// サーバーから送られて来たUserのデータ
    /// </summary>
    private UserDto user;

    /// <summary>
    /// Stageを管理してるクラス
    /// </summary>
    public StageJudge stageJudge;

    /// <summary>
    /// Cutインの時に使ってる方のStage
    /// </summary>
    private string[] oneCell;

    /// <summary>
    /// 回転
    /// </summary>
    private Quaternion q;

    /// <summary>
    /// 流れ星達を入れとくGameObject
    /// </summary>
    [SerializeField]
    GameObject shootingStarParent;

    /// <summary>
    /// 流れ星用タイマー
    /// </summary>
    private float shootingTimer;

    /// <summary>
    /// 最初の1回目を動かされたか判定
    /// </summary>
    private bool firstFlg;

    /// <summary>
    /// ポーズされているかどうか判定
    /// </summary>
    private bool pauseFlg;

    /// <summary>
    /// クリアされたか判定
    /// </summary>
    private bool clearFlg;

    /// <summary>
    /// コンティニューされてるか判定
    /// </summary>
    private bool continueFlg;

    /// <summary>
    /// ゲームオーバーになっているか判定
    /// </summary>
    private bool gameOverFlg;

    /// <summary>
    /// 二重ダサフィルター沢山出さないように
    /// </summary>
    private bool loopFlg;

    /// <summary>
    /// 少ない
    /// </summary>
    private bool firstMove;

    /// <summary>
    /// 普通
    /// </summary>
    private bool secondMove;

    /// <summary>
    /// 多い
    /// </summary>
    private bool thirdMove;

    /// <summary>
    /// 初期位置より外にマウスが出てるかどうか
    /// </summary>
    private bool outFlg;

    /// <summary>
    /// ブロックを消すかどうか
    /// </summary>
    private bool breakFlg;

    /// <summary>
    /// 旗ブロックをタッチしてるかどうか
    /// </summary>
    private bool flagFlg;

    /// <summary>
    /// ロケットブロックをタッチしてるかどうか
    /// </summary>
    private bool rocketFlg;

    /// <summary>
    /// Increase（コンボでブロックが増えるブロック）を使ってるか
    /// </summary>
    private bool increaseFlg;

    /// <summary>
    /// Increase（コンボでブロックが増えるブロック）の判定
    /// </summary>
    private bool increaseDestFlg;

    /// <summary>
    /// 頭脳体用
    /// </summary>
    private bool hallFlg;

    /// <summary>
    /// コンティニュー選択されたか
    /// </summary>
    private bool continueSelectFlg;

    /// <summary>
    /// Expert用MateCheckを使えるようにする
    /// </summary>
    private bool mateFlg;

    /// <summary>
    /// 無理矢理Mate判定で使う用
    /// </summary>
    private bool mateFlg2;

    /// <summary>
    /// CutInが出たタイミングがわかるようにフラグ
    /// </summary>
    private bool firstBreakFlg;

    public bool skillCutInFlg;

    public bool skillEffectFlg;

    /// <summary>
    /// タッチ中はtrue
    /// </summary>
    public bool useSkillFlg;

    /// <summary>
    /// ブロックを消した時にtrue
    /// </summary>
    public bool movingFlg;

    public bool skillUsedFlg;

    /// <summary>
    /// スキル使っている最中の時間経過中はtrue
    /// </summary>
    public bool skillUsingFlg;

    /// <summary>
    /// 表示しているスコア (スコアまで数え上げる)
    /// </summary>
    private int shownScore;

    /// <summary>
    /// rainbowBlockのEffectのチカチカする動き管理
    /// </summary>
    private int rainbowCount;

    /// <summary>
    /// ミニ射撃星の点滅tur管理
    /// </summary>
    private int miniTargetCount;

    /// <summary>
    /// Increaseで増えたターン数を引く時に使う
    /// </summary>
    private int turnKeep;

    /// <summary>
    /// 表示のスコアを数え上げる間隔を見るタイマー
    /// </summary>
    private float scoreTimer;

    /// <summary>
    /// ロケットブロックのカウント
    /// </summary>
    private int rocketCount;

    /// <summary>
    /// テキストが文章素材を入れている
    /// </summary>
    public List<string> tutorialTextList;

    /// <summary>
    /// 何問目
    /// </summary>
    public int tutorialCount;

    /// <summary>
    /// 何回目のタッチか　
    /// </summary>
    private int tutorialFingerCount;

    /// <summary>
    /// チュートリアルの管理ファイル
    /// </summary>
    Tutorial tutorial;

    /// <summary>
    /// チュートリアルにある文章を表示させるファイル
    /// </summary>
    TutorialLabel tutorialLabel;

    /// <summary>
    /// refフラグ
    /// </summary>
    private bool nextFlg;

    /// <summary>
    /// 　チュートリアルの際にタッチするブロックを指定する
    /// </summary>
    List<Cell> tutorialCellList;

    /// <summary>
    /// fingerのListを作る　実際に操作した後に破棄する
    /// </summary>
    List<GameObject> fingerList;

    /// <summary>
    /// 条件をタッチした際にLabelの色を変えるBool
    /// </summary>
    public static bool item1Use;

    /// <summary>
    /// 条件をタッチした際にLabelの色を変えるBool
    /// </summary>
    public static bool item2Use;

    /// <summary>
    /// 条件をタッチした際にLabelの色を変えるBool
    /// </summary>
    public static bool item3Use;

    /// <summary>
    /// フラグメントの獲得量
    /// </summary>
    int FragmentPoint = 5;

    /// <summary>
    /// 燃料ゲージの回転値
    /// </summary>
    float barRotate = 29.8f;
    // Constructors (Including Static, Const)

    /// <summary>
    /// クリアしたと判定するタイミングに使うタイマー
    /// </summary>
    float clearStartTimer = 0.95f;

    /// <summary>
    /// スペシャルステージの残り時間参照
    /// </summary>
    float specialTimer = 1.0f;
    /// <summary>
    /// 広告表示間隔
    /// </summary>
    public float adTimer = 5.0f;
    // Property, Indexer

    /// <summary>
    /// チュートリアルかどうか
    /// </summary>
    public bool TutorialFlg
    {
        // Only this class can switch tutorial mode. While it is true, TouchBlock holds back input
        // until the condition dialog has moved away, and OnThrough only accepts cells that
        // TutorialCellCheck allows.
        get;
        private set;
    }
    /// <summary>
    /// エイリアンエフェクト時にStageを動かさないようにするフラグ
    /// </summary>
    public bool AlienStopFlg
    {
        get;
        private set;
    }

    /// <summary>
    /// Stageのクリア条件を判定してるファイル
    /// </summary>
    public StageJudge StageJudge
    {
        // Wraps the public stageJudge field, so code that assigns the field directly bypasses this
        // private setter.
        get
        {
            return this.stageJudge;
        }
        private set
        {
            this.stageJudge = value;
        }
    }

    /// <summary>
    /// ゲーム終了時にあるボタンを出すためにおいてる
    /// </summary>
    public int LatestStage
    {
        get;
        private set;
    }

    /// <summary>
    /// ブロックをホールドしているかどうか
    /// </summary>
    public bool HoldFlg
    {
        // Cleared at the end of OnRelease, after the held blocks and chain sprites have been
        // reset.
        get;
        private set;
    }

    /// <summary>
    /// Static, so one value is shared by every CellManager and stays in memory across scene loads
    /// for as long as the app process runs.
    /// </summary>
    [SerializeField]
    public static string conditionKeep = null;

    /// <summary>
    /// クリアされたか判定
    /// </summary>
    public bool ClearFlg
    {
        get
        {
            return this.clearFlg;
        }
        set
        {
            this.clearFlg = value;
        }
    }

    /// <summary>
    /// コンティニューされてるか判定
    /// </summary>
    public bool ContinueFlg
    {
        get
        {
            return this.continueFlg;
        }
        set
        {
            this.continueFlg = value;
        }
    }

    /// <summary>
    /// ゲームオーバーになっているか判定
    /// </summary>
    public bool GameOverFlg
    {
        get
        {
            return this.gameOverFlg;
        }
        set
        {
            this.gameOverFlg = value;
        }
    }

    /// <summary>
    /// ポーズされているかどうか判定
    /// </summary>
    public bool PauseFlg
    {
        get
        {
            return this.pauseFlg;
        }
        set
        {
            // The flag is stored before the null check so that pausing still blocks input in
            // TouchBlock even when there is no play-time tracker.
            this.pauseFlg = value;
            // ポーズ中はプレイ時間も止める
            if (this.stagePlayStatus == null)
            {
                return;
            }
            // Pausing and resuming the tracker keeps the recorded play time from including time
            // spent in the pause dialog.
            if (value)
            {
                this.stagePlayStatus.Pause();
            }
            else
            {
                this.stagePlayStatus.Resume();
            }
        }
    }

    /// <summary>
    /// 最初の1回目を動かされたか判定
    /// </summary>
    public bool FirstFlg
    {
        get
        {
            return this.firstFlg;
        }
        set
        {
            this.firstFlg = value;
        }
    }

    /// <summary>
    /// GameOver回数
    /// </summary>
    public static int GameOverCount
    {
        get
        {
            // PlayerPrefs.GetInt returns 0 when the key has never been written, so a fresh install
            // starts the count at zero.
            return PlayerPrefs.GetInt(GameOverSave);
        }
        set
        {
            // SetInt only updates PlayerPrefs in memory; Unity writes the change to disk on quit
            // or on an explicit PlayerPrefs.Save.
            PlayerPrefs.SetInt(GameOverSave, value);
        }
    }
    /// <summary>
    /// MosBomの値
    /// </summary>
    public static int MosBom
    {
        get
        {
            return PlayerPrefs.GetInt(MosBomSave);
        }
        set
        {
            PlayerPrefs.SetInt(MosBomSave, value);
        }
    }
    // Methods

    /// <summary>
    /// ゲーム開始時のCutInが最初に出た時にだけ1回だけ
    /// PuzzlePointログ取得するAPIを叩く
    /// </summary>
    protected override void FirstBreak()
    {
        // Set before any of the tracking checks, so TouchBlock's special-stage time-up check
        // becomes active even when there is no tracker or stage data.
        this.firstBreakFlg = true;
        if (this.stagePlayStatus != null)
        {
            // Tracking starts only when the current stage loads with a master record that has both
            // an Id and a Version.
            StageDto stage = MainDatabaseController.Stage.LoadStageCurrent();
            if (stage != null && stage.master != null)
            {
                if (stage.master.Id.HasValue)
                {
                    if (stage.master.Version.HasValue)
                    {
                        // 特定のIDではプレイ状況を送信しない
                        if (Utility.GenerateId != "testid01" && Utility.GenerateId != "testid02")
                        {
                            this.stagePlayStatus.Play(stage.master.Id.Value, stage.master.Version.Value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 毎フレームの処理
    /// Special Expertなのかによってうごきがぜんぜん違うのでそのために分けています
    /// Expertの場合は　Increaseが存在している前提　　の処理
    /// </summary>
    protected override void PlayUpdate()
    {
        // The special-stage countdown advances only while unpaused. A StageId below 1 marks a
        // special stage, so 0 or a negative id counts down, while stage 1 and above do not.
        if (!this.pauseFlg)
        {
            // スペシャルステージかどうか
            if (GameManager.StageId < 1)
            {
                // スペシャルステージかどうか
                this.SpecialStageTimeCount();
            }
        }
    }

    /// <summary>
    /// ブロックに触れた時の処理
    /// </summary>
    /// <param name="touchEvent">タッチイベント内容</param>
    /// <param name="cell">触れたBlock</param>
    /// <returns>正しく選択できたらtrue</returns>
    protected override bool TouchBlock(out TouchEvent touchEvent, out Cell cell)
    {
        // Both out values are reset first, so every early return below hands back TouchEvent.None
        // and a null cell.
        touchEvent = TouchEvent.None;
        cell = null;
        // Set on every call and cleared only by OnRelease in this class, so it stays true from the
        // first call after a release until the next release.
        this.useSkillFlg = true;
        // ゲーム開始で1回目をタッチしたかどうか
        if (!this.firstFlg)
        {
            // アイテム1使用かどうか
            if (item1Use)
            {
                // アイテム使った時にCheckしている処理
                this.ItemSlash();
            }

            // アイテム2使用かどうか
            if (item2Use)
            {
                // アイテム使った時にCheckしている処理
                this.ItemRing();
            }

            // Set after the item checks, so item1Use and item2Use trigger ItemSlash and ItemRing
            // only once, on the first call of the stage.
            this.firstFlg = true;
        }

        // CutInが最初に
        if (this.firstBreakFlg)
        {
            // This only runs once FirstBreak has set firstBreakFlg. It repeats the time count from
            // PlayUpdate so a special stage can end at the moment the player touches the board.
            if (!this.pauseFlg)
            {
                // スペシャルステージかどうか
                if (GameManager.StageId < 1)
                {
                    // スペシャルステージかどうか
                    this.SpecialStageTimeCount();

                    // 時間切れで終了
                    if (this.stageJudge.JudgeClear())
                    {
                        this.noneBlock = true;
                        this.clearFlg = true;
                        return false;
                    }
                }
            }
        }

        this.Init();

        // Expert対応
        if (this.mateFlg)
        {
            // The block below runs once per release, because OnRelease sets mateFlg and the block
            // clears it at the end. When NoColorHasThree is true, the stage ends as a game over
            // before any mate pass runs.
            if (this.NoColorHasThree())
            {
                this.noneBlock = true;
                this.gameOverFlg = true;
                return false;
            }

            // mateFlg is set again before each of the 100 passes, so every pass runs
            // MateCheck(false) even if a pass changes the flag.
            for (int i = 0; i < 100; i++)
            {
                this.mateFlg = true;
                this.MateCheck(false);
            }

            // Cleared here so the 100-pass check does not repeat on the next call until another
            // release arms it again.
            this.mateFlg = false;
            // NGUITools.Broadcast sends "Refresh" as a message to every active game object, so any
            // script with a Refresh method updates after the mate passes.
            NGUITools.Broadcast("Refresh");

            // TimeUp演出
            if (this.stageJudge != null)
            {
                // Rest values from 1 to 3 turn on the moves label's update flag, for example Rest
                // 2. Any other value, such as 0 or 4, resets the label colour through ColorSet.
                if (this.stageJudge.Moves.Rest <= 3 && this.stageJudge.Moves.Rest >= 1)
                {
                    this.movesLabelColor.updateFlg = true;
                }
                else
                {
                    this.movesLabelColor.ColorSet();
                }
            }
            
            // The rainbow children are set only while rainbowCount is zero.
            if (this.rainbowCount == 0)
            {
                this.RainbowChildSet(true);
            }
        }

        // For example, at 60 calls per second the 5-second timer set on release expires about 300
        // calls later, as long as no further release resets it.
        this.chainTimer = this.chainTimer - Time.deltaTime;
        if (this.chainTimer < 0 && this.chainFlg)
        {
            // mateFlg is forced on for this MateCheck(true). chainFlg is cleared before the call,
            // so ChainBlockCheck below runs only if MateCheck sets chainFlg again, and never in
            // the tutorial.
            this.mateFlg = true;
            this.chainFlg = false;
            this.MateCheck(true);
            
            if (this.chainFlg && !this.TutorialFlg)
            {
                this.ChainBlockCheck(this.chainBlock1, this.chainBlock2, this.chainBlock3);
            }
            
            // Cleared again so the delayed check cannot repeat until the next release re-arms it.
            this.chainFlg = false;
        }

        // Pause中ではないかどうか
        if (this.PauseFlg)
        {
            // This check comes after the mate and chain-timer steps, so those steps still run
            // while paused and only the touch itself is refused.
            return false;
        }

        // チュートリアルかどうか
        if (this.TutorialFlg)
        {
            // ダイアログが画面の真ん中まで行ってない時か
            if (!this.conditionDialog.activeSelf || this.conditionDialog.transform.localPosition.y < -350f)
            {
                // チュートリアルスキップボタンを出す
                this.tutorialSkipButton.SetActive(true);

                // チュートリアル管理放置ダイアログを出す
                this.tutorial.tutorialDialog.SetActive(true);
            }
            else
            {
                // 　チュートリアルいく前に触れなくする
                return false;
            }
        }
        // マウス左ボタン押された最初の部分
        if (Input.GetMouseButtonDown(0))
        {
            // チュートリアルかどうか
            if (this.TutorialFlg && this.nextFlg)
            {
                // Touch判定出来たかどうか
                if (this.tutorialLabel.nextFlg)
                {
                    // チュートリアル最後まで出たかどうか
                    if (this.tutorialCount == this.tutorialTextList.Count)
                    {
                        this.TutorialEnd();
                    }
                    else
                    {
                        this.tutorialLabel.TextSet(this.TutorialTextSend());
                    }
                }

                // 　表示されているチュートリアルのDialogから何回目か
                return false;
            }

            // Raycast can return null when no cell is under the pointer; OnThrough ignores a null
            // cell, and OnPress does not read it.
            cell = this.Raycast();
            touchEvent = TouchEvent.OnPress;
            return true;
        }
        else if (Input.GetMouseButton(0))
        {
            // チュートリアルかどうか
            if (this.TutorialFlg && this.nextFlg)
            {
                return false;
            }

            cell = this.Raycast();
            touchEvent = TouchEvent.OnThrough;
            return true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // チュートリアルかどうか
            if (this.TutorialFlg && this.nextFlg)
            {
                return false;
            }

            cell = this.Raycast();
            touchEvent = TouchEvent.OnRelease;
            // マウス左ボタン話された最初の部分
            return true;
        }

        // Reached on calls where the left button is neither pressed, held nor released, so no
        // event is reported.
        touchEvent = TouchEvent.None;
        return false;
    }

    /// <summary>
    /// タッチされた
    /// </summary>
    /// <param name="cell">タッチされたセル</param>
    protected override void OnPress(Cell cell)
    {
        // ホールドしてるキューブのリスト
        this.holdCellList = new List<Cell>();

        // キューブの間にチェーンを管理していそうなリスト
        this.chainList = new List<UISprite>();

        // ホールドしているキューブの一時保存用リスト
        this.tempCellList = new List<Cell>();

        // スラッシュのDummyを格納してるリスト
        this.slashEffectList = new List<GameObject>();

        // ブロックを消すかどうか
        this.breakFlg = true;
        // The lists above are replaced without destroying the old chain sprites, which OnRelease
        // has already destroyed. The scan then walks all 7 by 7 cells from row 6 down to row 0,
        // skips empty cells, cells without a block, and satellites, and resets the animation of
        // every other block.
        for (int y = MapSize - 1; y >= 0; y--)
        {
            for (int x = 0; x < MapSize; x++)
            {
                // セルやブロックが無ければ飛ばす
                if (this.Map[y, x] == null)
                {
                    continue;
                }
                if (this.Map[y, x].Block == null)
                {
                    continue;
                }
                //　Satelliteは消さないようにする
                if (this.Map[y, x].Block.BlockType == Block.Type.Satelite)
                {
                    continue;
                }

                // アニメーションをリセット
                this.AnimReset(this.Map[y, x].Block);
            }
        }
    }

    /// <summary>
    /// ホールドしている
    /// </summary>
    /// <param name="cell">タッチされたセル</param>
    protected override void OnThrough(Cell cell)
    {
        // A drag is ignored over empty cells, over block types without a colour or that cannot
        // move, and before OnPress has created holdCellList.
        if (cell == null)
        {
            return;
        }
        if (cell.Block == null)
        {
            return;
        }
        if (!Block.IsExistColor(cell.Block.BlockType))
        {
            return;
        }
        if (!Block.IsExistMove(cell.Block.BlockType))
        {
            return;
        }
        if (this.holdCellList == null)
        {
            return;
        }

        // チュートリアルで指定されたところを押してるか
        if (this.TutorialFlg)
        {
            // During the tutorial only the cells chosen by TutorialCellCheck can join the path.
            if (!this.TutorialCellCheck(cell))
            {
                return;
            }
        }


        // An empty list means this is the first block of the drag, so the path state is started
        // fresh here as well as in OnPress.
        if (this.holdCellList.Count == 0)
        {
            // ホールドしてるキューブのリスト
            this.holdCellList = new List<Cell>();

            // キューブの間にチェーンを管理していそうなリスト
            this.chainList = new List<UISprite>();

            // ホールドしているキューブの一時保存用リスト
            this.tempCellList = new List<Cell>();

            // スラッシュのDummyを格納してるリスト
            this.slashEffectList = new List<GameObject>();

            // ブロックを消すかどうか
            this.breakFlg = true;

            this.holdCellList.Add(cell);
            //変身したかどうか?
            if (cell.Block.SpecialType == Block.Special.None)
            {
                //通常に戻す
                cell.Block.SpriteSet(true);
                //黒くする
            }
            else if (cell.Block.SpecialType == Block.Special.Flag)
            {
                // Flag and rocket blocks set flags that stay on while they remain in the path.
                // Backtracking past them or a too-short break clears the flags.
                this.flagFlg = true;
            }
            else if (cell.Block.SpecialType == Block.Special.Rocket)
            {
                this.rocketFlg = true;
            }
            
            // The Animator is disabled around the controller swap and then re-enabled, so the
            // block starts playing blockAnim1's controller.
            cell.Block.gameObject.GetComponent<Animator>().enabled = false;
            cell.Block.gameObject.GetComponent<Animator>().runtimeAnimatorController = this.blockAnim1.runtimeAnimatorController;
            cell.Block.gameObject.GetComponent<Animator>().enabled = true;
            
            this.DummyInstantiate(this.touchEffect, cell);
            this.BlockFilterSet(cell.Block);
        }
        else if (this.holdCellList != null)
        {
            // 同じブロックかどうか判定
            if (cell == this.holdCellList[this.holdCellList.Count - 1])
            {
                return;
            }

            // もどるパティーン
            if ((this.holdCellList.Count - 2) >= 0)
            {
                for (int i = this.holdCellList.Count - 1; i >= 1; i--)
                {
                    if (this.holdCellList[i - 1] == null)
                    {
                        continue;
                    }

                    // If the touched cell is not the one just before the last and is adjacent to
                    // the last, no truncation happens. For example, with path A B C D, touching C
                    // cuts D off, while touching A next to D does not, and the later already-held
                    // check refuses it instead.
                    if (this.holdCellList[this.holdCellList.Count - 2] != cell)
                    {
                        if (this.NextJudge(cell.Index.y, cell.Index.x, this.holdCellList[this.holdCellList.Count - 1]))
                        {
                            continue;
                        }
                    }

                    // 反対のブロックに触れたかどうか
                    if (this.holdCellList[i - 1] == cell)
                    {
                        // ホールドしてたのリセットする
                        for (int j = this.holdCellList.Count - 1; j >= i; j--)
                        {
                            Animator heldAnimator = this.holdCellList[j].Block.gameObject.GetComponent<Animator>();
                            heldAnimator.enabled = false;
                            heldAnimator.runtimeAnimatorController = this.blockAnim2.runtimeAnimatorController;
                            heldAnimator.enabled = true;
                            
                            //もう一回通常に戻す
                            if (this.holdCellList[j].Block.SpecialType == Block.Special.None)
                            {
                                //もう一回通常に戻す
                                this.holdCellList[j].Block.SpriteSet(false);
                                //黒くする
                            }
                            else if (this.holdCellList[j].Block.SpecialType == Block.Special.Flag)
                            {
                                this.flagFlg = false;
                            }
                            else if (this.holdCellList[j].Block.SpecialType == Block.Special.Rocket)
                            {
                                this.rocketFlg = false;
                            }
                            this.holdCellList.RemoveAt(j);

                            // チェーンを消す
                            Destroy(this.chainList[j - 1].gameObject);
                            this.chainList.RemoveAt(j - 1);
                        }

                        // Slash and ring previews are re-evaluated for the new last block after
                        // the cut.
                        this.SlashAndRingCheckThrough(cell.Block);
                        return;
                    }
                }
            }

            //　一度ホールドしたのはタッチしないように
            for (int i = 0, count = this.holdCellList.Count; i < count; i++)
            {
                if (this.holdCellList[i] == cell)
                {
                    return;
                }
            }

            // 次のCellを判定する
            if (!this.NextJudge(cell.Index.y, cell.Index.x, this.holdCellList[this.holdCellList.Count - 1]))
            {
                return;
            }

            // 同じタイプかどうか
            if (cell.Block.BlockType != this.holdCellList[0].Block.BlockType)
            {
                return;
            }

            // 後退できてしまう場合の判定
            if (!this.RestrictCheck(cell, this.holdCellList[this.holdCellList.Count - 1]))
            {
                return;
            }

            // チェーンを出す
            if (cell.Block != null)
            {
                UISprite chain = this.CreateChain(cell, this.holdCellList[this.holdCellList.Count - 1]);
                this.chainList.Add(chain);
            }

            this.holdCellList.Add(cell);

            //白黒判定の倒したのは黒を白に戻す
            //変身してるかな？
            if (cell.Block.SpecialType == Block.Special.None)
            {
                //もう一回通常に戻す
                cell.Block.SpriteSet(true);
                //黒くする
            }
            else if (cell.Block.SpecialType == Block.Special.Flag)
            {
                this.flagFlg = true;
            }
            else if (cell.Block.SpecialType == Block.Special.Rocket)
            {
                this.rocketFlg = true;
            }

            Animator animator = cell.Block.gameObject.GetComponent<Animator>();
            animator.enabled = false;
            animator.runtimeAnimatorController = this.blockAnim1.runtimeAnimatorController;
            animator.enabled = true;

            this.DummyInstantiate(this.touchEffect, cell);
            // The pitch rises by 0.1 for each block after the first. For example, a path of 3
            // gives 1.0 + 2 × 0.1 = 1.2.
            SoundManager.SetPitch("SeBlockChain", 1.0f + (this.holdCellList.Count - 1) * 0.1f);
            SoundManager.Play(Sound.SeBlockChain, SoundType.SE);
            this.SlashAndRingCheckThrough(cell.Block);
        }
    }

    /// <summary>
    /// はなした
    /// </summary>
    protected override void OnRelease(Cell cell)
    {
        // After Destroy, Unity reports the destroyed object as equal to null, so later releases
        // skip these calls.
        if (this.ringContainer != null)
        {
            Destroy(this.ringContainer);
        }

        if (this.slashContainer != null)
        {
            Destroy(this.slashContainer);
        }

        // This arms two things: the 5-second delayed MateCheck(true) in TouchBlock, and the
        // one-time 100-pass mate check on the next TouchBlock call. It happens even when there is
        // no held path.
        this.chainFlg = true;
        this.chainTimer = 5f;
        this.useSkillFlg = false;
        this.mateFlg = true;
        if (this.holdCellList == null)
        {
            return;
        }

        // ブロックを青に
        this.BlockFilterReset();

        // Each held block gets blockAnim2's controller, and plain blocks get their normal sprite
        // back. A null entry ends the method here, before the chain sprites are destroyed and
        // before HoldFlg is cleared.
        for (int i = 0, count = this.holdCellList.Count; i < count; i++)
        {
            if (this.holdCellList[i] == null)
            {
                return;
            }

            Animator animator = this.holdCellList[i].Block.gameObject.GetComponent<Animator>();
            animator.enabled = false;
            animator.runtimeAnimatorController = this.blockAnim2.runtimeAnimatorController;
            animator.enabled = true;

            //もう一回通常に戻す
            if (this.holdCellList[i].Block.SpecialType == Block.Special.None)
            {
                this.holdCellList[i].Block.SpriteSet(false);
            }
        }

        // The sprites are destroyed but chainList keeps its entries; the next OnPress or the first
        // block of a drag replaces the list.
        for (int i = 0, count = this.chainList.Count; i < count; i++)
        {
            if (this.chainList[i] == null)
            {
                return;
            }

            Destroy(this.chainList[i].gameObject);
        }

        // ホールドしているかどうか
        this.HoldFlg = false;
    }

    /// <summary>
    /// ブロック消せるか
    /// </summary>
    /// <returns>消せたらtrue</returns>
    protected override bool BlockBreakJudge()
    {
        // ホールドリスト
        if (this.holdCellList == null)
        {
            // False when no press has created a path yet.
            return false;
        }

        // ブロックを消せる数が揃っているか
        if (this.holdCellList.Count >= BreakNumber)
        {
            // Some tutorial steps need longer paths: stage 1 at step 5 needs at least 4 blocks,
            // and stage 2 at step 1 needs at least RingNumber. A successful break in the tutorial
            // ends the current tutorial direction.
            if (this.TutorialFlg)
            {
                if (GameManager.StageId == 1 && this.tutorialCount == 5 && this.holdCellList.Count < BreakNumber + 1)
                {
                    return false;
                }
                else if (GameManager.StageId == 2 && this.tutorialCount == 1 && this.holdCellList.Count < RingNumber)
                {
                    return false;
                }

                this.TutorialDirectionEnd();
            }

            // SeBlockBrealの音
            SoundManager.Play(Sound.SeBlockBreak, SoundType.SE);

            // Set only when a break is accepted; the path of three or more blocks is left in
            // holdCellList for the break that follows.
            this.movingFlg = true;
            return true;
        }

        // A path that is too short, for example 2 blocks, clears the flag and rocket flags so the
        // next drag does not start with them set.
        this.flagFlg = false;
        this.rocketFlg = false;
        return false;
    }
}
