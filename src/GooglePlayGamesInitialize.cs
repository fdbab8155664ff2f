using UnityEngine;

/// <summary>
/// Google Play Gamesのログイン状態
/// </summary>
public class GooglePlayGamesInitialize : MonoBehaviour
{
    /// <summary>
    /// ログイン状態を反映
    /// </summary>
    public static void UpdateStatus()
    {
    }
}
