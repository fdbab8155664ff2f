using UnityEngine;

/// <summary>
/// ボタンを押したときのアニメーション
/// </summary>
public class ButtonTapAnimation : MonoBehaviour
{
    public void TapAnimation()
    {
    }
}
