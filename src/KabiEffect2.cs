using UnityEngine;

/// <summary>
/// 色が変わったときのエフェクト
/// </summary>
public class KabiEffect2 : MonoBehaviour
{
    /// <summary>飛ばす角度</summary>
    public int angle;
}
