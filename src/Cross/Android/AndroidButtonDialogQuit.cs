/*
 * Asks for confirmation before quitting. When the assigned key or a forced press reaches Execute,
 * it shows a Japanese or English native dialog: the Yes button targets Positive, which quits the
 * app, and the No button targets the empty Negative.
 */
using System;

using UnityEngine;
using Cross;

namespace Cross.Android {
    // スクリプト付けたら基本は Start 実行させる
    // Start しか実行されない事を考慮
    [ExecuteInEditMode]
    public class AndroidButtonDialogQuit : AndroidButton {

        [SerializeField] AlertDialog.Parameter jp = null,us = null;

        /// <summary>
        /// Runs only in edit mode, building both dialogs and storing them in the serialized fields,
        /// so play mode uses the saved copies.
        /// </summary>
        void Start() {

            // 再生中は処理しない
            if (Application.isPlaying) return;

            this.jp = new AlertDialog.Parameter(
                R.drawable.ic_dialog_alert, "確認", "アプリを終了しますか？",
                new AlertDialog.Parameter.Button("はい", this.gameObject, "Positive", string.Empty),
                null,
                new AlertDialog.Parameter.Button("いいえ", this.gameObject, "Negative", string.Empty)
            );

            this.us = new AlertDialog.Parameter(
                R.drawable.ic_dialog_alert, "Check", "App Exit?",
                new AlertDialog.Parameter.Button("Yes", this.gameObject, "Positive", string.Empty),
                null,
                new AlertDialog.Parameter.Button("No", this.gameObject, "Negative", string.Empty)
            );
        }

        /// <summary>
        /// 実行
        /// </summary>
        protected override void Execute() {
            // An empty country code, as returned when the Java object is unavailable, selects the
            // English dialog.
            if (UserData.CountryCode.ToLower() == "jp") {
                AlertDialog.Show(this.jp);
            } else {
                AlertDialog.Show(this.us);
            }
        }

        /// <summary>
        /// 肯定ボタン押下時の処理
        /// </summary>
        void Positive() {
            Application.Quit();
        }

        /// <summary>
        /// 否定ボタン押下時の処理
        /// </summary>
        void Negative() {
        }
    }

}
