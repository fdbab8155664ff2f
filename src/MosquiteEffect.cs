using UnityEngine;

/// <summary>
/// 蚊爆弾の爆発エフェクト
/// </summary>
public class MosquiteEffect : MonoBehaviour
{
    /// <summary>飛ばす角度</summary>
    private int angle;

    /// <summary>消えるまでの時間</summary>
    private float timer = 0.5f;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="deg">飛ばす角度</param>
    public void Initialize(int deg)
    {
        this.angle = deg;
    }

    void Update()
    {
        float radian = this.angle * Mathf.Deg2Rad;
        this.transform.localPosition += new Vector3(Mathf.Cos(radian), Mathf.Sin(radian), 0) * 120f * Time.deltaTime;
        this.timer -= Time.deltaTime;
        if (this.timer < 0)
        {
            Destroy(this.gameObject);
        }
    }
}
