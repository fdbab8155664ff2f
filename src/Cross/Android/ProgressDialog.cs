using System;
using UnityEngine;

namespace Cross.Android {
    public class ProgressDialog : AndroidBase<ProgressDialog> {

        /// <summary> 呼び出すJavaパッケージ </summary>
        protected override string ClassName { get { return "com.obveza.utility.ProgressDialog"; } }

        public static bool IsShow { get; private set; }

        /// <summary>
        /// ネイティブのプログレスダイアログを表示します。
        /// </summary>
        /// <param name="paramater"> ダイアログのパラメータ </param>
        /// <returns> なし </returns>
        public static void Show(Paramater paramater) {

            #region 【エラー処理】

            if (paramater == null) return;

            #endregion

            Show((int)paramater.Icon, paramater.Title, paramater.Message);
        }

        /// <summary>
        /// ネイティブのプログレスダイアログを表示します。
        /// </summary>
        /// <param name="icon"> ダイアログアイコン </param>
        /// <param name="title"> ダイアログタイトル </param>
        /// <param name="message"> ダイアログメッセージ </param>
        /// <returns> なし </returns>
        public static void Show(int icon, string title, string message) {

            #region 【対応プラットフォーム】

            if (Skip) return;
            if (!ExistAndroidJavaObject) return;

            #endregion

            try {
                Call("show",
                    icon, title, message
                );
                IsShow = true;
            } catch {
                return;
            }
        }

        /// <summary>
        /// ネイティブのプログレスダイアログを閉じます。
        /// </summary>
        /// <returns> なし </returns>
        public static void Close() {
            #region 【対応プラットフォーム】

            if (Skip) return;
            if (!ExistAndroidJavaObject) return;

            #endregion

            try {
                Call("close");
                IsShow = false;
            } catch {
                return;
            }
        }
        #region 【表示パラメータ】

        /// <summary> ダイアログ制御クラス </summary>
        [Serializable]
        public class Paramater {

            /// <summary> ダイアログのアイコン </summary>
            [SerializeField]
            R.drawable icon = R.drawable.ic_dialog_alert;

            /// <summary> ダイアログのタイトル </summary>
            [SerializeField]
            string title = string.Empty;

            /// <summary> ダイアログのメッセージ </summary>
            [SerializeField]
            string message = string.Empty;

            /// <summary> ダイアログのアイコン </summary>
            public R.drawable Icon { get { return this.icon; } }

            /// <summary> ダイアログのタイトル </summary>
            public string Title { get { return this.title; } }

            /// <summary> ダイアログのメッセージ </summary>
            public string Message { get { return this.message; } }

            public Paramater() {
            }

            public Paramater(R.drawable icon, string title, string message) {
                this.icon = icon;
                this.title = title;
                this.message = message;
            }
        }

        #endregion
    }
}
