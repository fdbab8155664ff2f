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
}
