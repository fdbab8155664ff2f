using UnityEngine;

/// <summary>
/// 蚊爆弾の爆発エフェクト
/// </summary>
public class MosquiteEffect : MonoBehaviour
{
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="deg">飛ばす角度</param>
    public void Initialize(int deg)
    {
    }
}
