/*
 * Drives the stage-select screen. Initialize releases newly unlocked stages, passes the furthest
 * stage reached to CharacterRelease, and sets up the world, icons and helper components. Scene
 * changes go through the static ChangeScene, which records the current and next stage. When the
 * transition ends, the callback registered by the latest Initialize checks for the final-stage
 * clear, and if a next stage is set it rotates the world there and plays that stage's advent.
 * Clicking a stage rotates the planet to it, then opens the start dialog and plays the UFO entry
 * animation.
 */
using System;
using UnityEngine;
using Cross;
using System.Collections.Generic;

public class StageSelectManager : StageSelectManagerBase
{
    /// <summary>
    /// These are static, so the chosen world persists across scene loads; ChangeWorld writes both,
    /// and Initialize reopens WorldName.
    /// </summary>
    public static int WorldId { get; set; }
    public static WorldName WorldName {get;set;}
    /// <summary>
    /// Static so that the static ChangeScene can reach the most recently initialized instance;
    /// Initialize assigns it.
    /// </summary>
    private static Action onChangeSceneEffectFinish = null;

    public static int TapJoy = 0;

    [SerializeField]
    //プレハブの参照
    private StartDialog      startDialog                = null;

    [SerializeField]
    private Animator         ufoAnim                    = null;
    

    //オープニングアニメ格納変数達
    [SerializeField]
    private Animator         animUfoStart               = null;

    [SerializeField]
    private Animator         animUfoStartBack           = null;

    // オープニング・アドベントアニメ用OBJ
    [SerializeField]
    protected GameObject     perfectionWall             = null;

    [SerializeField]
    private LifeManager      lifeManager                = null;

    [SerializeField]
    private PlanetLabel      planetLabel                = null;

    [SerializeField]
    private Animator         animPlanetLabel            = null;

    [SerializeField]
    private RainbowStarControll   rainbowStarControll        = null;

    [SerializeField]
    protected StageSelectUfoManager ufoManager          = null;

    [SerializeField]
    protected GameObject    toTitleButton              = null;
    
    [SerializeField]
    protected GameObject    latestClearDialog           = null;
    
    [SerializeField]
    protected NewStageButtonController newStageButtonController = null;
   

    [SerializeField]
    protected TalkManager tm = null;

    [SerializeField]
    protected LevelManager levelManager = null;

    public static int LatestStage = 0;

    /// <summary>
    /// LatestStageCheck reads this and resets it to 0; only the value 1 enables the final-stage
    /// check.
    /// </summary>
    public static int LastTimeResult = 0;

    public static bool ReleaseFlg = false;
    
    /// <summary>
    /// Set by ChangeScene and cleared by OnChangeSceneEffectFinish. InitializeStageAdvent also
    /// reads it, to turn off that stage's world button before the transition finishes.
    /// </summary>
    public static int? NextStage
    {
        get;
        private set;
    }

    public static int? CurrentStage
    {
        get;
        private set;
    }

    protected override void Initialize()
    {
        base.Initialize();

        NewStageRelease();

        // 到達したいちばん先のステージまでに仲間になる宇宙人を解放
        int reachedStage = 0;
        // Takes the largest released stage id across every WorldName value; e.g. worlds reporting
        // 12, 30 and 0 give 30.
        foreach( WorldName worldName in Enum.GetValues( typeof( WorldName ) ) )
        {
            reachedStage = Mathf.Max( reachedStage, MainDatabaseController.Stage.CheckReleaseStageIdFromWorldName( worldName ) );
        }
        CharacterRelease.StartStageSelect( reachedStage );

        if( startDialog != null )
        {
            // Hides the title button while the start dialog is shown and restores it when the
            // dialog closes.
            startDialog.SwitchActive += ( active ) =>
            {   
                if( toTitleButton != null )
                {
                    toTitleButton.SetActive( !active );
                }
            };
        }

        if( stageIconManager != null )
        {
            stageIconManager.SelectIcon( false );
        }

        // Points the static callback at this instance, so the next ChangeScene's finish reaches
        // this screen.
        onChangeSceneEffectFinish   = OnChangeSceneEffectFinish;

        ChangeWorld( WorldName );

        InitializeStageAdvent();
      
        lifeManager.Initialize();

        rainbowStarControll.Initialize();

        // ユーザー情報をWebServerから取得
        TapjoyPlugin.GetTapPoints();
        MainDatabaseController.User.Update( new int[1] );

        if( ufoManager != null )
        {
            ufoManager.Initialize( MainDatabaseController.Character.LoadCharacterFromDeck() );
        }

        newStageButtonController.Initialize();
		
        tm.ChatLabelSet( 0, 1 );

        levelManager.FirstInitialize();
    }

    /// <summary>
    /// Lighter re-initialization: refreshes only the user record and the UFO deck.
    /// </summary>
    protected override void Initialize( int worldId, WorldName worldName )
    {
        MainDatabaseController.User.Update( new int[1] );

        if( ufoManager != null )
        {
            ufoManager.Initialize( MainDatabaseController.Character.LoadCharacterFromDeck() );
        }
    }

    private void OnChangeSceneEffectFinish()
    {
        if( worldManager == null || worldManager.CurrentWorld == null )
        {
            return;
        }

        if( worldManager != null && worldManager.CurrentWorld != null )
        {
            // Runs before NextStage is handled, so the dialog check uses the CurrentStage and
            // LastTimeResult left by the transition.
            LatestStageCheck();

            if( NextStage != null )
            {
                // Copied to a local because NextStage is cleared below, possibly before the
                // rotation callbacks run.
                int next    = NextStage.Value;

                worldManager.CurrentWorld.Rotate(
                    next,
                    () =>
                    {
                        if( worldManager == null || worldManager.CurrentWorld == null )
                        {
                            return;
                        }
                        worldManager.CurrentWorld.AdventStageButton
                        (
                            () => {
                                // The callback given to the advent does nothing for stage 1; for
                                // any other stage it acts as a click on that stage's button.
                                if( next == 1 ){
                                    return;
                                }
                                OnClickStageButton( next );
                            },
                            new StageDto[]{ MainDatabaseController.Stage.LoadStageFromStageId( next ) }
                        );
                    }
                );
            }
			// Cleared so that a later transition without a next stage does not replay this advent.
			NextStage       = null;
        }
    }

    private void InitializeStageAdvent()
    {
        if( MainDatabaseController.Stage == null )
        {
            return;
        }

        List< StageDto >    stageDtoList    = MainDatabaseController.Stage.Clone;

        if( stageDtoList == null || stageDtoList.Count <= 0 )
        {
            return;
        }

        List< int >     activeStageAdventList   = new List< int >();

        // Collects the master ids of stages that have both a master id and a table id; entries
        // lacking either are skipped and their icons keep their current active state.
        for( int i = 0, max = stageDtoList.Count; i < max; i++ )
        {
            if( stageDtoList[ i ] == null || stageDtoList[ i ].master == null 
               || stageDtoList[ i ].master.Id == null || stageDtoList[ i ].table == null || stageDtoList[ i ].table.Id == null )
            {
                continue;
            }

            activeStageAdventList.Add( stageDtoList[ i ].master.Id.Value );
        }

        int[]   activeStageAdvent   = activeStageAdventList.ToArray();

        if( NextStage != null && worldManager != null && worldManager.CurrentWorld != null )
        {
            worldManager.CurrentWorld.ActiveButton( false, new int[]{ NextStage.Value } );
        }

        if( stageIconManager != null )
        {
            stageIconManager.ActiveStageIcon( true, activeStageAdvent );
        }
    }

    protected override void OnClickStageButton( int index )
    {
      
        SoundManager.Play(Sound.SeAllButton,SoundType.SE);
        perfectionWall.SetActive (true );         // Perfection後に入力禁止にするオブジェクトをアクティブに

        Debug.Log("OnClickWorldStageButton : " + index);

        // Rotation and icon centering start together. The start dialog and UFO entry wait for
        // RotatePlanet's completion callback.
        worldManager.RotatePlanet(
            index,
            () =>
            {
                OnFinishRotate( index );
            }
        );

        stageIconManager.ButtonToIconCenter( index );
        stageIconManager.SelectIcon( index );



    }

    public override void OnClickStageIcon( int index )
    {
        OnFinishRotate(index);

        SoundManager.Play(Sound.SeAllButton,SoundType.SE);
        perfectionWall.SetActive (true);         // Perfection後に入力禁止にするオブジェクトをアクティブに

        Debug.Log("OnClickStageIcon : " + index);

        worldManager.RotatePlanet(
            index,
            () =>
            {
                OnFinishRotate( index );
            }
        );

        // Unlike OnClickStageButton, this does not re-center the icon list.
        stageIconManager.SelectIcon( index );
    }
    protected override void OnChangeStageIcon( int index )
    {
        Debug.Log("OnChangeStageIcon : " + index);
    }

    public void OnFinishRotate( int index )
    {
        if( startDialog != null )
        {
            // Loads the stage by id, so index is treated as a stage id here.
            startDialog.Initialize( MainDatabaseController.Stage.LoadStageFromStageId( index ) );

        }

        // Ufoのアニメーション(出現)
        UfoStart();


    }

    private void UfoStart()
    {

        // stage_start
        ufoAnim.enabled                            = false;
        // Only animUfoStart's controller is used; that animator itself is not played.
        ufoAnim.runtimeAnimatorController          = animUfoStart.runtimeAnimatorController;
        ufoAnim.enabled                            = true;

    }


    /// <summary>
    /// Cancels a stage choice: unblocks input, switches the UFO to the exit controller and clears
    /// every icon's cursor.
    /// </summary>
    public void UfoStartBack()
    {
        // 全てのステージ選択画面からのキャンセル処理
        perfectionWall.SetActive (false);

        // Ufoのアニメーション(退出)
		ufoAnim.enabled                                  = false;
		ufoAnim.runtimeAnimatorController                = animUfoStartBack.runtimeAnimatorController;
		ufoAnim.enabled                                  = true;

        stageIconManager.SelectIcon( false );

    }

    public void CursorChange( int index )
    {
        OnClickStageButton( index );
    }

    protected override void ChangeWorld( WorldName worldName )
    {
        base.ChangeWorld( worldName );
        WorldName   = worldName;
        // WorldId is the enum's numeric value plus one; e.g. value 2 gives 3.
        WorldId     = ( int )worldName + 1;
    }

    /// <summary>
    /// Shows the planet name of the character at characterIndex, using the animPlanetLabel
    /// controller; returns early when the table or that entry is null.
    /// </summary>
    private void PlanetLabelSet( int characterIndex )
    {
        CharacterDto        characterDto    = null;

        if( MainDatabaseController.Character.Table == null )
        {
            return;
        }

        if( MainDatabaseController.Character.Table[ characterIndex ] == null )
        {
            return;
        }

        characterDto = MainDatabaseController.Character.Table[ characterIndex ];

        planetLabel.label.text   = characterDto.master.Planet;

        planetLabel.anim.runtimeAnimatorController  = animPlanetLabel.runtimeAnimatorController;

        planetLabel.gameObject.SetActive( true );
    }

    public static void ChangeScene(
        SceneCache      sceneCache,
        Action          interval,
		Action          finish,
		SceneEffect     @out,
		SceneEffect     @in,
		Scene           scene
    )
	{
		// Overload without stage ids: passes null for both, so CurrentStage falls back to
		// LastPlayStage.
		ChangeScene(sceneCache,interval,finish, @out, @in, scene, null, null);
	}

    public static void ChangeScene(
        SceneCache      sceneCache,
        Action          interval,
		Action          finish,
		SceneEffect     @out,
		SceneEffect     @in,
		Scene           scene,
        int?            current,
        int?            next
    )
    {
        NextStage       = next;
        CurrentStage    = current;

        // With no stage played yet (LastPlayStage 0), stage 1 becomes both last played and next,
        // so its advent runs after the transition.
        if( LastPlayStage == 0 )
        {
            LastPlayStage = 1;
            NextStage     = 1;
        }
        if( CurrentStage == null )
        {
            CurrentStage = LastPlayStage;
        }
        // LastPlayStage follows the next stage; e.g. current 4 and next 5 set it to 5, while a
        // null next leaves it unchanged.
        if( NextStage != null )
        {
            LastPlayStage = NextStage.Value;
        }

        // The caller's finish runs before this screen's own handler.
        Action  onSceneChanged = () =>
        {
			if( finish != null )
            {
                finish();
            }

            if( onChangeSceneEffectFinish != null )
            {
                onChangeSceneEffectFinish();
            }
        };

        SceneManager.ChangeScene( sceneCache, interval, onSceneChanged, @out, @in, new Scene[]{ scene } );
    }

    private void NewStageRelease()
    {
        List<StageDto>  stageDtoList    = MainDatabaseController.Stage.Table;

        // Starts at index 1 because each stage is judged by the entry before it. A stage is
        // released when its table is missing or has no InsertDatetime, and the preceding entry has
        // a ClearCount of at least 1. LastPlayStage ends at the last stage released this way.
        for( int i = 1, max = stageDtoList.Count; i < max ; i ++ )
        {
            // 最初の条件はマスタデータ不備の場合に備えて
            if( stageDtoList[ i ] == null )
            {
                continue;
            }
            if( stageDtoList[ i ].master == null )
            {
                continue;
            }
            if( stageDtoList[ i ].table != null )
            {
                if( stageDtoList[ i ].table == null )
                {
                    continue;
                }
                if( stageDtoList[ i ].table.InsertDatetime != null )
                {
                    continue;
                }
            }

            // エラー対策
            if( stageDtoList[ i - 1 ].table == null )
            {
				continue;
			}

            if( stageDtoList[ i - 1 ].table.ClearCount != null && stageDtoList[ i - 1 ].table.ClearCount >= 1 )
            {
                MainDatabaseController.Stage.ReleaseStage( stageDtoList[ i ].master.Id.Value, stageDtoList[ i ].master.Id.Value );
                StageSelectManagerBase.LastPlayStage    = stageDtoList[ i ].master.Id.Value;
			}
        }
    }

    private void LatestStageCheck()
    {
        List<StageDto>  stageDtoList    = MainDatabaseController.Stage.Table;

        // Shows the final-stage dialog only when CurrentStage equals the table's count,
        // LastTimeResult is 1 and the last stage's ClearCount is exactly 1; e.g. with 60 stages,
        // CurrentStage must be 60.
        if( CurrentStage == stageDtoList.Count && CurrentStage != null && LastTimeResult == 1 )
        {
            if( stageDtoList[ stageDtoList.Count - 1 ].table.ClearCount == 1 && stageDtoList[ stageDtoList.Count - 1 ].table.ClearCount != null )
            {
                latestClearDialog.SetActive( true );
            }
        }
        // Reset on every call, so a result counts only for the next check.
        LastTimeResult = 0;
    }

    void OnApplicationPause(bool pause)
    {

        // On resume (pause false), the tap points are requested again, as in Initialize.
        if( !pause )
        {
            // ユーザー情報をWebServerから取得
            TapjoyPlugin.GetTapPoints();
        }
	}
}
