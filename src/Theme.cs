/// <summary>
/// ゲームテーマ
/// </summary>
public enum Theme
{
    /// <summary>青</summary>
    Blue = 0,
    /// <summary>緑</summary>
    Green = 1,
    /// <summary>赤</summary>
    Red = 2,
}
