using System;
using UnityEngine;

namespace Cross.Android {
    /// <summary>
    /// 端末戻るボタンの制御クラス
    /// </summary>
    /// <remarks>
    /// ネイティブメニューの呼び出し・ネイティブダイアログの呼び出しにて
    /// クリックインターバルを設けるクラスになります。
    /// </remarks>
    public abstract class AndroidButton : MonoBehaviour {

        /// <summary> キーインターバル </summary>
        public const float Span = 1.0f;

        /// <summary> 端末戻るボタンの割り当て </summary>
        public KeyCode keyCode;

        /// <summary>
        /// 実行時に呼び出されます
        /// </summary>
        protected abstract void Execute();

        /// <summary> キーインターバル用 時間管理 </summary>
        float span = 0f;

        /// <summary> 外部から強制的にボタンを実行する為のオプション </summary>
        bool execute;

        /// <summary>
        /// Execute を 強制的に呼び出すオプションのセット。
        /// ただし Execute の呼び出しはLateUpdates で行われます。
        /// </summary>
        public void ForceExecute() {
            this.execute = true;
        }

        /// <summary>
        /// アプリケーションのポーズ
        /// Spanの数値を少し稼ぐが…。
        /// </summary>
        /// <param name="pause"></param>
        protected virtual void OnApplicationPause(bool pause) {
            if (pause) return;

            this.span = 0f; // 再開時に0クリア
        }

        protected virtual void LateUpdate() {

            // エディタなどでは何もしない
            // プラットフォームによって処理を分ける必要があります。
            if (Application.platform != RuntimePlatform.Android) return;

            // インターバルタイマー
            if (this.span > 0f) this.span -= Time.deltaTime;

            // 執行
            if (this.span <= 0f) {
                if (this.execute || Input.GetKeyDown(this.keyCode)) {
                    execute = false;
                    this.span = Span;
                    this.Execute();
                }
            }
        }
    }
}
