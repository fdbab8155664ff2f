/*
 * Generic base for a MonoBehaviour that registers its first instance in a static field. Subclasses
 * call Awake and act on its result when a duplicate appears.
 */
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// シーンに一つだけのMonoBehaviour
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T instance;

        /// <summary>
        /// インスタンス 破棄されたらnull
        /// </summary>
        public static T Instance
        {
            // Unity's overloaded null check treats a destroyed object as null, so this returns a
            // real null instead of the dead component.
            get { return instance == null ? null : instance; }
        }

        /// <summary>
        /// インスタンスを登録
        /// </summary>
        /// <returns>既にインスタンスがあればtrue</returns>
        protected bool Awake()
        {
            if (instance == null)
            {
                instance = (T)this;
                return false;
            }
            // Returns true only when a different instance holds the slot; the duplicate is left
            // alone.
            return instance != this;
        }
    }
}
