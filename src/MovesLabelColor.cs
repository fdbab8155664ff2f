/*
 * Flashes a label red and white while the flag is set. ColorSet stops the flashing, resets the
 * phase and restores white.
 */
using UnityEngine;

/// <summary>
/// 残り回数の文字色
/// </summary>
public class MovesLabelColor : MonoBehaviour
{
    /// <summary>点滅させる</summary>
    public bool updateFlg;

    /// <summary>残り回数Label</summary>
    [SerializeField]
    private UILabel label;

    /// <summary>点滅の時間</summary>
    private float timer;

    void Update()
    {
        if (!this.updateFlg)
        {
            return;
        }

        // 赤と白で点滅
        this.timer += Time.deltaTime;
        // With the timer doubled, 0 to 0.5 seconds gives red and 0.5 to 1 gives white, so the
        // color changes twice per second.
        this.label.color = (int)(this.timer * 2) % 2 == 0 ? Color.red : Color.white;
    }

    /// <summary>
    /// 色を戻す
    /// </summary>
    public void ColorSet()
    {
        this.updateFlg = false;
        // Resetting the timer makes the next flash start on red.
        this.timer = 0;
        this.label.color = Color.white;
    }
}
