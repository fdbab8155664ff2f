/*
 * A persistent singleton whose private Finish quits the application when invoked by its message
 * name.
 */
using UnityEngine;
using Cross;

namespace Cross.Android {
    public class AndroidManager : SingletonDontDestroy<AndroidManager> {

        #region 【本クラスから外部に発信するメッセージ】

        void Finish() {
            Application.Quit();
        }

        #endregion

    }

}
