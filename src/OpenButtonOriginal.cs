using UnityEngine;

/// <summary>
/// ダイアログを開くボタン
/// </summary>
public class OpenButtonOriginal : MonoBehaviour
{
    /// <summary>
    /// ダイアログを開く
    /// </summary>
    public void ButtonTap()
    {
    }
}
