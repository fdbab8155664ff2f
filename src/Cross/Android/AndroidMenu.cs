/*
 * Builds a native menu from Item entries by packing their texts, icon numbers, target names and
 * method names into four underscore-joined strings. These are passed, along with the separator
 * itself, to the Java class's static Show.
 */
using System;
using UnityEngine;

using Cross;

namespace Cross.Android {
    public class AndroidMenu : AndroidBase<AndroidMenu> {

        /// <summary> 呼び出すJavaパッケージ </summary>
        protected override string ClassName { get { return "com.obveza.utility.MenuActivity"; } }

        /// <summary>
        /// ネイティブメニューを表示します。
        /// </summary>
        /// <param name="item"> メニュー項目 </param>
        /// <returns> なし </returns>
        public static void Open(Item[] item) {
            var texts = string.Empty;
            var icons = string.Empty;
            var targets = string.Empty;
            var methods = string.Empty;
            // The first non-null item starts each string without a separator. Each later non-null
            // item appends the separator and its value, or an empty field, so all four strings
            // keep the same positions.
            var first = true;
            for (int i = 0, n = item.Length; i < n; i++) {
                if (item[i] == null) continue;
                if (first) {
                    first = false;
                    if (!string.IsNullOrEmpty(item[i].text))
                        texts = item[i].text;
                    if (item[i].icon != R.drawable.none)
                        icons = ((int)item[i].icon).ToString();
                    if (item[i].target != null && !string.IsNullOrEmpty(item[i].target.name))
                        targets = item[i].target.name;
                    if(!string.IsNullOrEmpty(item[i].method))
                        methods = item[i].method;
                } else {
                    // For example, items "Quit" with target X and "Help" with no target give texts
                    // "Quit_Help" and targets "X_". Null items are skipped entirely, so they take
                    // no position.
                    texts += Split + (string.IsNullOrEmpty(item[i].text) ? string.Empty : item[i].text);
                    icons += Split + (item[i].icon == R.drawable.none ? string.Empty : ((int)item[i].icon).ToString());
                    targets += Split + (item[i].target == null || string.IsNullOrEmpty(item[i].target.name) ? string.Empty : item[i].target.name);
                    methods += Split + (string.IsNullOrEmpty(item[i].method) ? string.Empty : item[i].method);
                }
            }

            CallStatic("Show", texts, icons, targets, methods, Split);
        }

        [System.Serializable]
        public class Item {
            public string text;
            public R.drawable icon;
            public GameObject target;
            public string method;
        }
    }
}
