using UnityEngine;

/// <summary>
/// ワールドを切り替えるボタン
/// </summary>
public class WorldChangeButton : MonoBehaviour
{
}
