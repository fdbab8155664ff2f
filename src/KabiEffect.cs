/*
 * An effect that moves along a fixed angle each frame and destroys its GameObject half a second
 * after it starts.
 */
using UnityEngine;

/// <summary>
/// カビが消えたときのエフェクト
/// </summary>
public class KabiEffect : MonoBehaviour
{
    /// <summary>飛ばす角度</summary>
    public int angle;

    /// <summary>消えるまでの時間</summary>
    private float timer = 0.5f;

    void Update()
    {
        // 角度の方へ飛んで消える
        float radian = this.angle * Mathf.Deg2Rad;
        // The unit vector for the angle, scaled by 120 per second; over the 0.5 second life it
        // travels about 60 local units.
        this.transform.localPosition += new Vector3(Mathf.Cos(radian), Mathf.Sin(radian), 0) * 120f * Time.deltaTime;
        this.timer -= Time.deltaTime;
        if (this.timer < 0)
        {
            Destroy(this.gameObject);
        }
    }
}
