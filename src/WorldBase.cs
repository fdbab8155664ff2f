using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ステージボタンを並べたワールドの基底
/// </summary>
public abstract class WorldBase : MonoBehaviour
{
    /// <summary>ワールド名称</summary>
    public WorldName WorldName { get; protected set; }

    /// <summary>見せているカメラ</summary>
    protected UICamera MyCamera { get; private set; }

    /// <summary>ステージボタン</summary>
    protected List<StageButton> StageButtonList { get; set; }

    /// <summary>
    /// ワールドの初期化
    /// </summary>
    /// <param name="worldStageData">ワールドに保存されているのステージ情報</param>
    /// <param name="myCamera">見せているカメラ</param>
    /// <param name="onClick">ボタンが押された際の処理</param>
    public virtual void Initialize(List<StageDto> worldStageData, UICamera myCamera, Action<int> onClick)
    {
        this.MyCamera = myCamera;
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// ステージのボタンをカメラに向ける
    /// </summary>
    public void Rotate(int stageId, Action finish)
    {
    }
}
