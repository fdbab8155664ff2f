/*
 * Keeps its GameObject alive across scene loads by marking it in Awake.
 */
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// シーン移動しても破棄されないゲームオブジェクト
    /// </summary>
    public class DontDestroyGameObject : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
