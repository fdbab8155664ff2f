/*
 * While targetFlg is set, the UFO eases toward lerpTarget each frame and thisTime counts down.
 * When thisTime reaches zero, both flags clear, the light is hidden and the sprite becomes
 * "enemy_1". This class never sets targetFlg itself, so a flight starts only when its public
 * fields are assigned.
 */
using UnityEngine;

/// <summary>
/// UFO 一定のターンでブロックを一つ持っていく
/// </summary>
public class UFO : MonoBehaviour
{
    /// <summary>ターン数</summary>
    public int count;
    /// <summary>移動の残り時間</summary>
    public float thisTime;
    /// <summary>移動先に向かっている</summary>
    public bool targetFlg;
    /// <summary>光を出している</summary>
    public bool lightFlg;
    /// <summary>移動先</summary>
    public Vector3 lerpTarget;
    /// <summary>光</summary>
    public GameObject ufoLight;
    public UISprite sprite;

    void Update()
    {
        if (!this.targetFlg)
        {
            return;
        }

        // ブロックの上へ飛んで、時間が来たら光を消す
        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, this.lerpTarget, Time.deltaTime * 5f);
        this.thisTime -= Time.deltaTime;
        if (this.thisTime <= 0)
        {
            this.targetFlg = false;
            this.lightFlg = false;
            this.ufoLight.SetActive(false);
            this.sprite.spriteName = "enemy_1";
        }
    }
}
