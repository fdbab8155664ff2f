/// <summary>
/// 音種別
/// </summary>
public enum SoundType
{
    /// <summary>BGM</summary>
    BGM,
    /// <summary>SE</summary>
    SE,
}
