using UnityEngine;

/// <summary>
/// 音の再生
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>消音</summary>
    public static bool Mute { get; set; }

    /// <summary>
    /// 再生
    /// </summary>
    public static void Play(Sound sound, SoundType soundType)
    {
    }

    /// <summary>
    /// 音の高さを設定
    /// </summary>
    /// <param name="soundName">Soundの名前</param>
    /// <param name="pitch">高さ</param>
    public static void SetPitch(string soundName, float pitch)
    {
    }
}
