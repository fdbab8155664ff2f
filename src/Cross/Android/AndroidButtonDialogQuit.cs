using System;

using UnityEngine;
using Cross;

namespace Cross.Android {
    // スクリプト付けたら基本は Start 実行させる
    // Start しか実行されない事を考慮
    [ExecuteInEditMode]
    public class AndroidButtonDialogQuit : AndroidButton {

        [SerializeField] AlertDialog.Paramater jp = null,us = null;

        void Start() {

            // 再生中は処理しない
            if (Application.isPlaying) return;

            this.jp = new AlertDialog.Paramater(
                R.drawable.ic_dialog_alert, "確認", "アプリを終了しますか？",
                new AlertDialog.Paramater.Button("はい", this.gameObject, "Positive", string.Empty),
                null,
                new AlertDialog.Paramater.Button("いいえ", this.gameObject, "Negative", string.Empty)
            );

            this.us = new AlertDialog.Paramater(
                R.drawable.ic_dialog_alert, "Check", "App Exit?",
                new AlertDialog.Paramater.Button("Yes", this.gameObject, "Positive", string.Empty),
                null,
                new AlertDialog.Paramater.Button("No", this.gameObject, "Negative", string.Empty)
            );
        }

        /// <summary>
        /// 実行
        /// </summary>
        protected override void Execute() {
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
