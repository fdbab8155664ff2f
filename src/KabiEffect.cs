using UnityEngine;

/// <summary>
/// カビが消えたときのエフェクト
/// </summary>
public class KabiEffect : MonoBehaviour
{
    /// <summary>飛ばす角度</summary>
    public int angle;
}
