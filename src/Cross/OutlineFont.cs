using UnityEngine;

namespace Cross
{
    /// <summary>
    /// 縁取りした文字
    /// </summary>
    public class OutlineFont : MonoBehaviour
    {
        /// <summary>
        /// 文字に合わせて縁取りを作り直す
        /// </summary>
        public void Initialize()
        {
        }
    }
}
