using UnityEngine;

namespace Cross
{
    /// <summary>
    /// シーンを切り替えても破棄されない一つだけのMonoBehaviour
    /// </summary>
    public class SingletonDontDestroy<T> : MonoBehaviour where T : SingletonDontDestroy<T>
    {
        private static T instance;

        /// <summary>
        /// インスタンス 破棄されたらnull
        /// </summary>
        public static T Instance
        {
            get { return instance == null ? null : instance; }
        }

        /// <summary>
        /// インスタンスを登録し破棄されないようにする
        /// </summary>
        /// <returns>既にインスタンスがあればtrue</returns>
        protected bool Awake()
        {
            if (instance == null)
            {
                instance = (T)this;
                DontDestroyOnLoad(gameObject);
                return false;
            }
            return instance != this;
        }
    }
}
