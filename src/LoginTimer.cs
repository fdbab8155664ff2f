using UnityEngine;

/// <summary>
/// プレイ時間
/// </summary>
public class LoginTimer : MonoBehaviour
{
    /// <summary>プレイした秒数</summary>
    public static int LoginSecond { get; private set; }
}
