using UnityEngine;

/// <summary>
/// 射撃星のキラキラエフェクト
/// </summary>
public class LightEffect : MonoBehaviour
{
}
