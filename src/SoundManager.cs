/*
 * Plays sound effects through one shared AudioSource, which Awake takes from this component's
 * GameObject. Play does nothing until Awake has run or while Mute is on. Each Sound value's name
 * chooses the clip loaded from the Resources "Sound/" folder and also looks up a pitch that
 * SetPitch stores in a shared table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音の再生 (最初のシーンに置いたAudioSourceで鳴らす)
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>鳴らすAudioSource</summary>
    static AudioSource audioSource;

    /// <summary>Soundの名前ごとの音の高さ</summary>
    static Dictionary<string, float> pitchList = new Dictionary<string, float>();

    /// <summary>消音 (SoundSwitchが保存する"bgmSave" 1 = オフ)</summary>
    public static bool Mute { get { return PlayerPrefs.GetInt("bgmSave") == 1; } set { PlayerPrefs.SetInt("bgmSave", value ? 1 : 0); } }

    void Awake()
    {
        audioSource = this.GetComponent<AudioSource>();
    }

    /// <summary>
    /// 再生 (音はSoundの名前のクリップ、高さはSetPitchで最後に設定したもの)
    /// </summary>
    public static void Play(Sound sound, SoundType soundType)
    {
        if (Mute || audioSource == null)
        {
            return;
        }
        string soundName = sound.ToString();
        float pitch;
        // A name never passed to SetPitch plays at pitch 1, so a pitch set for one sound is not
        // reused for the next.
        audioSource.pitch = pitchList.TryGetValue(soundName, out pitch) ? pitch : 1f;
        audioSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + soundName));
    }

    /// <summary>
    /// 音の高さを設定
    /// </summary>
    /// <param name="soundName">Soundの名前</param>
    /// <param name="pitch">高さ</param>
    public static void SetPitch(string soundName, float pitch)
    {
        // A later call for the same name replaces the earlier pitch.
        pitchList[soundName] = pitch;
    }
}
