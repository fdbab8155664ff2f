using System;
using UnityEngine;

namespace Cross.Android {
    public class UrlScheme : AndroidBase<UrlScheme> {

        /// <summary> 呼び出すJavaパッケージ </summary>
        protected override string ClassName { get { return "com.obveza.utility.UrlScheme"; } }

        /// <summary>
        /// 指定URLへアクセスします。
        /// Airから呼び出す場合は埋め込み文字列の最後に & を付けて呼び出す必要があります。
        /// </summary>
        /// <param name="url"> 呼び出すURL </param>
        /// <param name="add"> URLに付加する文字列 </param>
        /// <param name="gameObject"> 呼び出すGameObject </param>
        /// <param name="methodName"> 呼び出すメソッドの文字列 </param>
        /// <returns> なし </returns>
        public static void Open(string url, string add, GameObject gameObject, string methodName) {

            #region 【エラー処理】

            if (string.IsNullOrEmpty(url)) return;

            #endregion

            try {
                CallStatic("open",
                    url + Uri.EscapeDataString(add).Replace(" ", "%20").Replace("#", "%23"),
                    gameObject ? gameObject.name : string.Empty,
                    methodName
                );
            } catch {
                return;
            }
        }
    }
}
