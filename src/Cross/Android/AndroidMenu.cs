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
            var ss = string.Empty;
            var si = string.Empty;
            var sg = string.Empty;
            var sm = string.Empty;
            var first = true;
            for (int i = 0, n = item.Length; i < n; i++) {
                if (item[i] == null) continue;
                if (first) {
                    first = false;
                    if (!string.IsNullOrEmpty(item[i].text))
                        ss = item[i].text;
                    if (item[i].icon != R.drawable.none)
                        si = ((int)item[i].icon).ToString();
                    if (item[i].target != null && !string.IsNullOrEmpty(item[i].target.name))
                        sg = item[i].target.name;
                    if(!string.IsNullOrEmpty(item[i].method))
                        sm = item[i].method;
                } else {
                    ss += Split + (string.IsNullOrEmpty(item[i].text) ? string.Empty : item[i].text);
                    si += Split + (item[i].icon == R.drawable.none ? string.Empty : ((int)item[i].icon).ToString());
                    sg += Split + (item[i].target == null || string.IsNullOrEmpty(item[i].target.name) ? string.Empty : item[i].target.name);
                    sm += Split + (string.IsNullOrEmpty(item[i].method) ? string.Empty : item[i].method);
                }
            }

            CallStatic("Show", ss, si, sg, sm, Split);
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
