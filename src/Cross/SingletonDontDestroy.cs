/*
 * Extends the singleton registration so the first instance's GameObject survives scene loads,
 * while duplicates are only reported.
 */
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// シーンを切り替えても破棄されない一つだけのMonoBehaviour
    /// </summary>
    public class SingletonDontDestroy<T> : Singleton<T> where T : SingletonDontDestroy<T>
    {
        /// <summary>
        /// インスタンスを登録し破棄されないようにする
        /// </summary>
        /// <returns>既にインスタンスがあればtrue</returns>
        protected new bool Awake()
        {
            // A duplicate returns before DontDestroyOnLoad, so only the registered instance is
            // kept across scenes.
            if (base.Awake())
                return true;
            DontDestroyOnLoad(gameObject);
            return false;
        }
    }
}
