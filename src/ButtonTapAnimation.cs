/*
 * Grows the object and brings it back once per tap along a sine curve, peaking at scale times its
 * resting size halfway through time seconds.
 */
using UnityEngine;

/// <summary>
/// ボタンを押したときのアニメーション
/// </summary>
public class ButtonTapAnimation : MonoBehaviour
{
    /// <summary>一番大きくなった時の倍率</summary>
    [SerializeField]
    private float scale = 1.3f;

    /// <summary>アニメーションの時間(秒)</summary>
    [SerializeField]
    private float time = 0.3f;

    private Vector3 defaultScale;
    private float timer = -1f;

    /// <summary>
    /// 一度膨らんで元の大きさに戻る
    /// </summary>
    public void TapAnimation()
    {
        // The resting scale is captured only when idle, so a tap in mid-animation does not record
        // an enlarged size.
        if (this.timer < 0f)
        {
            this.defaultScale = this.transform.localScale;
        }
        this.timer = 0f;
    }

    private void Update()
    {
        if (this.timer < 0f)
        {
            return;
        }

        this.timer += Time.deltaTime;
        if (this.timer >= this.time)
        {
            this.transform.localScale = this.defaultScale;
            this.timer = -1f;
            return;
        }
        // With the defaults, at 0.15 s the sine is 1 and the scale is 1.3 times rest.
        this.transform.localScale = this.defaultScale * (1f + (this.scale - 1f) * Mathf.Sin(Mathf.PI * this.timer / this.time));
    }
}
