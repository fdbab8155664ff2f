using UnityEngine;

/// <summary>
/// エイリアンダイアログ
/// </summary>
public class AlienGetDialog : MonoBehaviour
{
}
