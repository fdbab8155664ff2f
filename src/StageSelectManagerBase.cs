/*
 * Base for the stage-select scene. It loads the stage database on initialization, keeps the last
 * played stage in PlayerPrefs and switches between worlds. A world switch hides both arrow
 * buttons, hands the world data to the world manager, and rebuilds the stage icons with this
 * class's click and change handlers, which subclasses override. When the world manager reports the
 * switch done, an arrow reappears only toward a neighbouring world that has at least one played
 * stage.
 */
using UnityEngine;

public abstract class StageSelectManagerBase : SceneBase
{
    // PlayerPrefsに保存するためのKey
    private const string LastPlayStageKey = "StageSelectManagerBase.LastPlayStageKey";

    [SerializeField]
    protected WorldManager worldManager;

    [SerializeField]
    protected StageIconManager stageIconManager;

    [SerializeField]
    protected WorldChangeButton worldChangeButtonLeft;

    [SerializeField]
    protected WorldChangeButton worldChangeButtonRight;

    public override Scene Scene { get { return global::Scene.StageSelect; } }

    /// <summary>最後に遊んだステージ</summary>
    public static int LastPlayStage
    {
        get
        {
            // デフォルトは0
            return PlayerPrefs.GetInt(LastPlayStageKey, 0);
        }
        // Each assignment is flushed with Save at once, so the stored stage survives an abrupt
        // quit; reads give 0 until something is stored.
        set
        {
            PlayerPrefs.SetInt(LastPlayStageKey, value);
            PlayerPrefs.Save();
        }
    }

    protected override void Initialize()
    {
        base.Initialize();

        // Loads the stage table that ChangeWorld and ResetChangeButton read later, so subclasses
        // must call base.Initialize before using them.
        MainDatabaseController.Stage.Load();

    }

    protected abstract void Initialize(int worldId, WorldName worldName);

    protected virtual void OnClickStageButton(int index)
    {
        Debug.Log("OnClickWorldStageButton : " + index);
    }

    public virtual void OnClickStageIcon(int index)
    {
        Debug.Log("OnClickStageIcon : " + index);
    }

    protected virtual void OnChangeStageIcon(int index)
    {
        Debug.Log("OnChangeStageIcon : " + index);
    }

    private void ChangeWorldLeft()
    {
        if (worldManager == null || worldManager.CurrentWorld == null)
        {
            return;
        }

        // The neighbouring world is found by stepping the WorldName enum value by one; ChangeWorld
        // ignores the step if that world has no released stage.
        this.ChangeWorld((WorldName)((int)worldManager.CurrentWorld.WorldName - 1));
    }

    private void ChangeWorldRight()
    {
        if (worldManager == null || worldManager.CurrentWorld == null)
        {
            return;
        }

        this.ChangeWorld((WorldName)((int)worldManager.CurrentWorld.WorldName + 1));
    }

    protected virtual void ChangeWorld(WorldName worldName)
    {
        if (this.worldManager == null || this.stageIconManager == null)
        {
            return;
        }

        // Switches only when the target world has a released stage id above zero; otherwise the
        // current world and buttons stay as they are.
        if (MainDatabaseController.Stage.CheckReleaseStageIdFromWorldName(worldName) > 0)
        {
            var currentWorldData = MainDatabaseController.Stage.LoadWorldFromWorldName(worldName);
            // Both arrows stay hidden during the transition, and the completion callback shows
            // them again for the new world.
            this.ResetChangeButton(false, false);
            this.worldManager.ChangeWorld(currentWorldData, worldName, () =>
            {
                this.ResetChangeButton(worldName);
            });

            // Icons are rebuilt as soon as ChangeWorld returns, without waiting for its completion
            // callback.
            this.stageIconManager.Initialize(this.worldManager, worldName, this.OnClickStageIcon, this.OnChangeStageIcon);
        }
    }

    protected virtual void ResetChangeButton(WorldName worldName)
    {
        // World numbers in the stage table are the enum value plus one; for example enum value 0
        // becomes world 1, whose neighbours are 0 and 2.
        this.ResetChangeButton((int)worldName + 1);
    }

    protected virtual void ResetChangeButton(int world)
    {
        // If the table is not loaded the arrows keep their current state, which after ChangeWorld
        // means both hidden.
        var datas = MainDatabaseController.Stage.Table;
        if (datas == null)
        {
            return;
        }

        var left = world - 1;
        var right = world + 1;
        var leftFlag = false;
        var rightFlag = false;

        for (int i = 0, imax = datas.Count; i < imax; i++)
        {
            var one = datas[i];
            // Only stages with both a play count and a world number count. An arrow is shown when
            // any played stage belongs to that neighbour, and the scan stops once both sides are
            // found.
            if (one == null || one.table.PlayCount.HasValue == false || one.master.World.HasValue == false)
            {
                continue;
            }

            var w = one.master.World.Value;
            if (leftFlag == false && w == left)
            {
                leftFlag = true;
            }
            if (rightFlag == false && w == right)
            {
                rightFlag = true;
            }

            if (leftFlag && rightFlag)
            {
                break;
            }
        }

        this.ResetChangeButton(leftFlag, rightFlag);
    }

    protected virtual void ResetChangeButton(bool left, bool right)
    {
        // A missing button is skipped, so a scene can wire only one arrow.
        if (worldChangeButtonLeft != null)
        {
            worldChangeButtonLeft.gameObject.SetActive(left);
        }

        if (worldChangeButtonRight != null)
        {
            worldChangeButtonRight.gameObject.SetActive(right);
        }
    }
}
