/*
 * Supplies each Android bridge subclass with one lazily created Java object and one Java class,
 * both built from the subclass's ClassName on the singleton instance. The Exist properties create
 * and cache them on first use. The Call and CallStatic wrappers check them first and turn any Java
 * exception into a silent no-op or a default return value.
 */
using UnityEngine;
namespace Cross.Android {
    /// <summary>
    /// The self-referencing constraint gives each subclass its own Singleton Instance, and
    /// therefore its own cached Java object and class.
    /// </summary>
    public abstract class AndroidBase<T> : Singleton<T> where T : AndroidBase<T> {

        /// <summary> Java <-> Unity間のデータ区切り文字 </summary>
        protected const string Split = "_";

        #region 【AndroidJavaObject/Class関連】

        /// <summary> AndroidJavaObject </summary>
        private AndroidJavaObject ajo;

        /// <summary> AndroidJavaClass </summary>
        private AndroidJavaClass ajc;

        /// <summary> 呼び出すJavaクラス名 </summary>
        protected abstract string ClassName { get; }

        /// <summary> AndroidJavaObject </summary>
        private static AndroidJavaObject AJO { get { return Instance == null ? null : Instance.ajo; } }

        /// <summary>
        /// AndroidJavaObjectの存在を確認します。
        /// </summary>
        protected static bool ExistAndroidJavaObject {
            get {
                // With no singleton instance there is nowhere to cache the object, so the result
                // is false without any attempt.
                if (Instance == null) return false;
                // Construction is attempted on every access until it succeeds. A throw leaves ajo
                // null and reports false, so the next access tries again.
                if (Instance.ajo == null) {
                    try {
                        Instance.ajo = new AndroidJavaObject(Instance.ClassName);
                    } catch {
                        return false;
                    }
                }
                return Instance.ajo != null;
            }
        }

        /// <summary> AndroidJavaClass </summary>
        private static AndroidJavaClass AJC { get { return Instance == null ? null : Instance.ajc; } }

        /// <summary>
        /// AndroidJavaClassの存在を確認します。
        /// </summary>
        protected static bool ExistAndroidJavaClass {
            get {
                if (Instance == null) return false;
                if (Instance.ajc == null) {
                    try {
                        Instance.ajc = new AndroidJavaClass(Instance.ClassName);
                    } catch {
                        return false;
                    }
                }
                return Instance.ajc != null;
            }
        }

        #endregion

        #region 【AndroidJavaObjectのメソッド呼び出し】

        protected static void Call(string methodName, params object[] args) {
            if (!ExistAndroidJavaObject) return;
            try {
                AJO.Call(methodName, args);
            } catch {
                return;
            }
        }

        protected static U Call<U>(string methodName, params object[] args) {
            // When the object is missing or the Java call throws, callers get default(U): null for
            // strings, 0 for ints and false for bools.
            if (!ExistAndroidJavaObject) return default(U);
            try {
                return AJO.Call<U>(methodName, args);
            } catch {
                return default(U);
            }
        }
        #endregion

        #region 【AndroidJavaObjectのスタティック・メソッド呼び出し】

        protected static void CallStatic(string methodName, params object[] args) {
            if (!ExistAndroidJavaClass) return;
            try {
                AJC.CallStatic(methodName, args);
            } catch {
                return;
            }
        }
        /// <summary>
        /// Static calls depend only on the Java class, which ExistAndroidJavaClass creates
        /// separately from the Java object.
        /// </summary>
        protected static U CallStatic<U>(string methodName, params object[] args) {
            if (!ExistAndroidJavaClass) return default(U);
            try {
                return AJC.CallStatic<U>(methodName, args);
            } catch {
                return default(U);
            }
        }

        #endregion

        /// <summary>
        /// AndroidJavaObject制御用のフラグです。
        /// trueの場合、AndroidJavaObjectのメソッドの呼び出しが行われません。
        /// </summary>
        protected static bool Skip { get { return false; } }
    }

}
