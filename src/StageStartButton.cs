using UnityEngine;

/// <summary>
/// スタートボタン（inherit SceneChangeButton）
/// </summary>
public class StageStartButton : SceneChangeButton
{
    /// <summary>
    /// OnClick (from unity UI)
    /// </summary>
    private void OnClick()
    {
        // シーン遷移ボタンの基本動作
        base.OnClick();
    }
}
