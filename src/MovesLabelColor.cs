using UnityEngine;

/// <summary>
/// 残り回数の文字色
/// </summary>
public class MovesLabelColor : MonoBehaviour
{
    /// <summary>点滅させる</summary>
    public bool updateFlg;

    /// <summary>
    /// 色を戻す
    /// </summary>
    public void ColorSet()
    {
    }
}
