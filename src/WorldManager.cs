using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ステージ選択のワールドを管理する
/// </summary>
public class WorldManager : MonoBehaviour
{
    /// <summary>表示中のワールド</summary>
    public World CurrentWorld { get; private set; }

    /// <summary>
    /// ワールドを切り替える
    /// </summary>
    public void ChangeWorld(List<StageDto> worldStageData, WorldName worldName, Action finish)
    {
    }

    /// <summary>
    /// 惑星を回してステージをカメラに向ける
    /// </summary>
    public void RotatePlanet(int stageId, Action finish)
    {
    }
}
