using UnityEngine;

/// <summary>
/// 音の再生
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>消音 (SoundSwitchが保存する"bgmSave" 1 = オフ)</summary>
    public static bool Mute { get { return PlayerPrefs.GetInt("bgmSave") == 1; } set { PlayerPrefs.SetInt("bgmSave", value ? 1 : 0); } }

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
