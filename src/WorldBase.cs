/*
 * Base for a world of stage buttons. Initialize gives each button its stage id, whether a save
 * record exists, and its star count, pairing buttons and stage data by position. Rotate asks the
 * parent WorldManager to turn the planet so a given stage faces the camera.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ステージボタンを並べたワールドの基底
/// </summary>
public abstract class WorldBase : MonoBehaviour
{
    [SerializeField]
    private WorldName worldName;

    [SerializeField]
    private List<StageButton> stageButtonList;

    /// <summary>ワールド名称</summary>
    public WorldName WorldName { get { return this.worldName; } }

    /// <summary>見せているカメラ</summary>
    protected UICamera MyCamera { get; private set; }

    /// <summary>ステージボタン(ワールドのステージ順)</summary>
    public List<StageButton> StageButtonList { get { return this.stageButtonList; } }

    /// <summary>
    /// ワールドの初期化
    /// </summary>
    /// <param name="worldStageData">ワールドに保存されているのステージ情報</param>
    /// <param name="myCamera">見せているカメラ</param>
    /// <param name="onClick">ボタンが押された際の処理</param>
    public virtual void Initialize(List<StageDto> worldStageData, UICamera myCamera, Action<int> onClick)
    {
        this.MyCamera = myCamera;

        // Only the shorter list is walked, so with 12 buttons and 10 stages, buttons 0 to 9 are
        // set and the last two stay uninitialized.
        for (int i = 0, imax = Math.Min(worldStageData.Count, this.stageButtonList.Count); i < imax; i++)
        {
            var stage = worldStageData[i];
            // A stage counts as saved when its table row has a StageId, and a missing star count
            // becomes 0.
            this.stageButtonList[i].Initialize(stage.master.Id.Value, stage.table.StageId.HasValue, stage.table.StarCount ?? 0, onClick);
        }
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// ステージのボタンをカメラに向ける
    /// </summary>
    public void Rotate(int stageId, Action finish)
    {
        this.GetComponentInParent<WorldManager>().RotatePlanet(stageId, finish);
    }
}
