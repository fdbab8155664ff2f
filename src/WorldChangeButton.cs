/*
 * On click, sends ChangeWorldRight or ChangeWorldLeft, chosen by the right flag, to the stage
 * select manager.
 */
using UnityEngine;

/// <summary>
/// ワールドを切り替えるボタン
/// </summary>
public class WorldChangeButton : MonoBehaviour
{
    [SerializeField]
    private StageSelectManagerBase target;

    /// <summary>右(次)のワールドへ</summary>
    [SerializeField]
    private bool right;

    private void OnClick()
    {
        this.target.SendMessage(this.right ? "ChangeWorldRight" : "ChangeWorldLeft");
    }
}
