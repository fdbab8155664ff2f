/*
 * Opens a native menu of up to six items when the assigned key fires, with the inspector list kept
 * padded to six entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Cross;

namespace Cross.Android {
    // ネイティブメニューの定義

    public class AndroidButtonMenuQuit : AndroidButton {

        /// <summary> 最大メニュー数 </summary>
        public const int MenuCount = 6;

        [SerializeField] List<AndroidMenu.Item> item = new List<AndroidMenu.Item>(MenuCount);

        #region 【Editor関数】

        void OnValidate() {

            // インスタンス生成後の最初の実行ぽい
            if (this.item == null) {
                this.item = new List<AndroidMenu.Item>(MenuCount);
            }

            // ライブラリの呼び出しで配列の要素数がOverIndexになる為、初期化する。
            if (this.item.Count < MenuCount) {
                // Adds MenuCount minus Count blank items; for example, a list of 2 gets 4 more,
                // reaching 6.
                for (int i = this.item.Count - 1, n = MenuCount - 1; i < n; i++ ) {
                    this.item.Add(new AndroidMenu.Item());
                }
            }
        }

        #endregion

        protected override void Execute() {
            // Passes a copy of the list as an array, and the coroutine waits for the end of the
            // frame before opening the menu.
            StartCoroutine(this.Thread(this.item.ToArray()));
        }

        IEnumerator Thread(params AndroidMenu.Item[] item) {

            #region 【エラー処理】

            if (item == null || item.Length <= 0) yield break;

            #endregion

            yield return new WaitForEndOfFrame();
            AndroidMenu.Open(item);
        }
    }
}
