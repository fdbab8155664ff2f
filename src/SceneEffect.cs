/// <summary>
/// シーン遷移エフェクト
/// </summary>
public enum SceneEffect
{
    /// <summary>エフェクト無し</summary>
    None,
    /// <summary>InitPanel.In</summary>
    InitIn,
    /// <summary>InitPanel.Out</summary>
    InitOut,
    /// <summary>BlackPanel.WhiteIn</summary>
    FadeIn,
    /// <summary>BlackPanel.WhiteOut</summary>
    FadeOut,
    /// <summary>BlackPanel.ShootingStarWhiteIn</summary>
    ShootingStarFadeIn,
    /// <summary>BlackPanel.ShootingStarWhiteOut</summary>
    ShootingStarFadeOut,
}
