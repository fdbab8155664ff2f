using UnityEngine;

/// <summary>
/// 読み込み中の表示
/// </summary>
public class Loading : MonoBehaviour
{
    public static void On()
    {
    }

    public static void On(bool first, bool second, object option)
    {
    }

    public static void Off()
    {
    }
}
