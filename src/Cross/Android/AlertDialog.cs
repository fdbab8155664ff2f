/*
 * Shows a native Android alert dialog with up to three buttons, each naming a GameObject and
 * method to be called back with a string value. The Parameter-based Show flattens the optional
 * Button objects into strings and GameObjects. The long Show overload joins any extra arguments
 * with underscores, swaps each GameObject for its name, and forwards everything to the Java
 * object's show method through the AndroidBase helpers. A missing button, a null parameter, an
 * unavailable Java object or a failed Java call all end quietly, with no dialog and no exception.
 */
using System;
using UnityEngine;

namespace Cross.Android {
    /// <summary>
    /// Inherits the lazily created Java object and the exception-swallowing Call helpers from
    /// AndroidBase, keyed by the ClassName below.
    /// </summary>
    public class AlertDialog : AndroidBase<AlertDialog> {

        /// <summary> 呼び出すJavaパッケージ </summary>
        protected override string ClassName { get { return "com.obveza.utility.Dialog"; } }

        /// <summary>
        /// ネイティブダイアログを表示します。
        /// </summary>
        /// <param name="parameter"> ダイアログのパラメータ </param>
        /// <returns> なし </returns>
        public static void Show(Parameter parameter) {

            #region 【エラー処理】

            // A null parameter shows nothing, and the caller gets no error.
            if (parameter == null) return;

            #endregion

            // Each button contributes four values, which start empty or null so that an absent
            // button still fills its slots in the fixed argument order of the native call.
            var positiveText = string.Empty;
            var neutralText = string.Empty;
            var negativeText = string.Empty;
            GameObject positiveGameObject = null;
            GameObject neutralGameObject = null;
            GameObject negativeGameObject = null;
            var positiveMethod = string.Empty;
            var neutralMethod = string.Empty;
            var negativeMethod = string.Empty;
            var positiveValue = string.Empty;
            var neutralValue = string.Empty;
            var negativeValue = string.Empty;
            Parameter.Button button = null;

            // ボタンの取得
            button = parameter.PositiveButton;
            // Copies the positive button's text, target, method name and value; the neutral and
            // negative blocks below do the same for their own slots.
            if (button != null) {
                positiveText = button.Text;
                positiveGameObject = button.GameObject;
                positiveMethod = button.Method;
                positiveValue = button.Value;
            }
            button = parameter.NeutralButton;
            if (button != null) {
                neutralText = button.Text;
                neutralGameObject = button.GameObject;
                neutralMethod = button.Method;
                neutralValue = button.Value;
            }
            button = parameter.NegativeButton;
            if (button != null) {
                negativeText = button.Text;
                negativeGameObject = button.GameObject;
                negativeMethod = button.Method;
                negativeValue = button.Value;
            }

            // ダイアログの呼び出し
            Show(
                (int)parameter.Icon,
                parameter.Title,
                parameter.Message,
                positiveText, positiveGameObject, positiveMethod, positiveValue,
                neutralText, neutralGameObject, neutralMethod, neutralValue,
                negativeText, negativeGameObject, negativeMethod, negativeValue,
                parameter.Params
            );
        }

        /// <summary>
        /// ネイティブダイアログを表示します。
        /// </summary>
        /// <param name="icon"> ダイアログアイコン </param>
        /// <param name="title"> ダイアログタイトル </param>
        /// <param name="message"> ダイアログメッセージ </param>
        /// <param name="positiveText"> 肯定ボタンのテキスト </param>
        /// <param name="positiveGameObject"> 肯定ボタンのターゲットとなるGameObject </param>
        /// <param name="positiveMethod"> 肯定ボタンのターゲットとなるメソッド </param>
        /// <param name="positiveValue"> 肯定ボタンのターゲットとなるメソッドの引数に渡す値 </param>
        /// <param name="neutralText"> 中立ボタンのテキスト </param>
        /// <param name="neutralGameObject"> 中立ボタンのターゲットとなるGameObject </param>
        /// <param name="neutralMethod"> 中立ボタンのターゲットとなるメソッド </param>
        /// <param name="neutralValue"> 中立ボタンのターゲットとなるメソッドの引数に渡す値 </param>
        /// <param name="negativeText"> 否定ボタンのテキスト </param>
        /// <param name="negativeGameObject"> 否定ボタンのターゲットとなるGameObject </param>
        /// <param name="negativeMethod"> 否定ボタンのターゲットとなるメソッド </param>
        /// <param name="negativeValue"> 否定ボタンのターゲットとなるメソッドの引数に渡す値 </param>
        /// <param name="params"> ターゲットとなるメソッドの最終引数 </param>
        /// <returns> なし </returns>
        public static void Show(
            int icon, string title, string message,
            string positiveText, GameObject positiveGameObject, string positiveMethod, string positiveValue,
            string neutralText, GameObject neutralGameObject, string neutralMethod, string neutralValue,
            string negativeText, GameObject negativeGameObject, string negativeMethod, string negativeValue,
            params object[] @params
        ) {

            #region 【対応プラットフォーム】
            
            // Skip is always false in AndroidBase, so the real gate is whether the Java object
            // could be created; if creating it throws, this returns without a dialog.
            if (Skip) return;
            if (!ExistAndroidJavaObject) return;
            
            #endregion

            // 引数の結合
            var args = string.Empty;
            // Joins the extra arguments into one underscore-separated string, writing a null as an
            // empty field so that positions are kept. For example, {1, null, "a"} becomes "1__a",
            // and a single null gives an empty string.
            if (@params != null && @params.Length > 0) {
                for (var i = 0; i < @params.Length; i++) {
                    if (@params[i] == null) args += (i == 0 ? string.Empty : "_");
                    else {
                        if (i == 0) args += @params[i].ToString();
                        else args += ("_" + @params[i].ToString());
                    }
                }
            }

            try {
                // The Java side receives each target GameObject only by its name, with an empty
                // string for a missing one, followed by the joined extra-argument string as the
                // last argument.
                Call("show", icon, title, message,
                    positiveText, positiveGameObject == null ? string.Empty : positiveGameObject.name, positiveMethod, positiveValue,
                    neutralText, neutralGameObject == null ? string.Empty : neutralGameObject.name, neutralMethod, neutralValue,
                    negativeText, negativeGameObject == null ? string.Empty : negativeGameObject.name, negativeMethod, negativeValue,
                    args
                );
            } catch {
                // Call already swallows its own exceptions, so callers never learn whether the
                // dialog appeared.
                return;
            }
        }

        /// <summary> ダイアログ制御クラス </summary>
        [Serializable]
        public class Parameter {

            /// <summary> ダイアログのアイコン </summary>
            [SerializeField] R.drawable icon = R.drawable.ic_dialog_alert;

            /// <summary> ダイアログのタイトル </summary>
            [SerializeField] string title = string.Empty;

            /// <summary> ダイアログのメッセージ </summary>
            [SerializeField] string message = string.Empty;

            /// <summary> 肯定ボタンの制御クラス </summary>
            [SerializeField] Button positiveButton;

            /// <summary> 中立ボタンの制御クラス </summary>
            [SerializeField] Button neutralButton;

            /// <summary> 否定ボタンの制御クラス </summary>
            [SerializeField] Button negativeButton;

            /// <summary> 追加要素 </summary>
            object[] @params;

            /// <summary>
            /// Leaves the field initializers in place: the alert icon, an empty title and message,
            /// no buttons and null extra arguments, which is how inspector-made instances start.
            /// </summary>
            public Parameter() {
            }

            /// <summary>
            /// Only the positive button is required positionally; neutral and negative default to
            /// null. Show treats a null button as empty text, a null target, and an empty method
            /// and value.
            /// </summary>
            public Parameter(R.drawable icon, string title, string message, Button positiveButton, Button neutralButton = null, Button negativeButton = null, params object[] @params) {
                this.icon = icon;
                this.title = title;
                this.message = message;
                this.positiveButton = positiveButton;
                this.neutralButton = neutralButton;
                this.negativeButton = negativeButton;
                this.@params = @params;
            }

            /// <summary>
            /// The extra arguments have no SerializeField, so Unity never saves them, and they stay
            /// null unless this constructor sets them.
            /// </summary>
            public object[] Params { get { return @params; } }

            public Button PositiveButton { get { return positiveButton; } }

            public Button NeutralButton { get { return neutralButton; } }

            public Button NegativeButton { get { return negativeButton; } }

            public string Title { get { return title; } }

            public string Message { get { return message; } }

            public R.drawable Icon { get { return icon; } }

            /// <summary>
            /// Describes one dialog button: its label, the GameObject and method to target, and the
            /// string passed to that method.
            /// </summary>
            [Serializable]
            public class Button {

                /// <summary> ボタンに表示するテキスト </summary>
                [SerializeField] string text = string.Empty;

                /// <summary> ターゲットとなるGameObject </summary>
                [SerializeField] GameObject gameObject;

                /// <summary> ターゲットとなるメソッド </summary>
                [SerializeField] string method = string.Empty;

                /// <summary> ターゲットとなるメソッドに渡す戻り値 </summary>
                [SerializeField] string value = string.Empty;

                public Button() {
                }

                /// <summary>
                /// Only the label is required; a button built with just text gets no target and
                /// empty method and value strings.
                /// </summary>
                public Button(string text, GameObject gameObject = null, string method = "", string value = "") {
                    this.text = text;
                    this.gameObject = gameObject;
                    this.method = method;
                    this.value = value;
                }

                public string Text { get { return text; } }

                public GameObject GameObject { get { return gameObject; } }

                public string Method { get { return method; } }

                public string Value { get { return value; } }
            }

        }

    }

}
