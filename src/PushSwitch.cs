using UnityEngine;

/// <summary>
/// プッシュ通知の切り替え
/// </summary>
public class PushSwitch : MonoBehaviour
{
    /// <summary>プッシュ通知を受け取る</summary>
    public static bool PushSave { get; set; }
}
