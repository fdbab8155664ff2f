/*
 * Counts play time in whole seconds and stores the running total in PlayerPrefs, so it continues
 * across launches.
 */
using UnityEngine;

/// <summary>
/// プレイ時間
/// </summary>
public class LoginTimer : MonoBehaviour
{
    private const string LoginSecondSave = "LoginSecondSave";

    private float timer;

    /// <summary>プレイした秒数</summary>
    public static int LoginSecond { get { return PlayerPrefs.GetInt(LoginSecondSave); } private set { PlayerPrefs.SetInt(LoginSecondSave, value); } }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer < 1.0f) return;
        // Subtracting keeps the leftover fraction, so a frame that reaches 1.03 carries 0.03 into
        // the next second.
        timer -= 1.0f;
        LoginSecond++;
    }
}
