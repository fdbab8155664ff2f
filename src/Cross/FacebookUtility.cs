/*
 * Deserializes Facebook response JSON into FacebookManager.Result and caches a single entry in
 * static properties. The FBResult extension returns the cached result only when both the same
 * response object and the same text were seen last. Otherwise it records the object and passes the
 * text to the string overload, which parses it with LitJson and stores both the text and the
 * result. The cache is shared by every caller.
 */
namespace Cross
{
    /// <summary>
    /// Facebookのロジックを格納しているクラス。
    /// </summary>
    public static class FacebookUtility
    {
        #region Properties
        /// <summary>
        /// Holds the parsed result of the last JSON text, or null when that text failed to parse.
        /// </summary>
        private static FacebookManager.Result ResultTemporary
        {
            get;
            set;
        }

        private static FBResult FBResultTemporary
        {
            get;
            set;
        }

        private static string JsonTemporary
        {
            get;
            set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// 非同期で取得したサーバーからのレスポンスを、JSONデシリアライズして返す。
        /// 一時的に記憶する。(同じ文字列で、延々とデシリアライズするのを防ぐ)
        /// </summary>
        public static FacebookManager.Result Deserialize(this FBResult result)
        {
            if (result == null || string.IsNullOrEmpty(result.Text))
                return null;

            //=====================================
            // 一時的に記憶/取得
            //=====================================
            if (FBResultTemporary == result && JsonTemporary == result.Text)
            {
                return ResultTemporary;
            }
            else
            {
                // Recorded before parsing, so a later call with this same object and unchanged
                // text hits the cache even when parsing failed and returned null.
                FBResultTemporary = result;
                return Deserialize(result.Text);
            }
        }

        /// <summary>
        /// JSONをデシリアライズして返す。
        /// 一時的に記憶する。(同じ文字列で、延々とデシリアライズするのを防ぐ)
        /// </summary>
        public static FacebookManager.Result Deserialize(string json)
        {
            if (string.IsNullOrEmpty(json))
                return null;

            //=====================================
            // 一時的に記憶/取得
            //=====================================
            if (JsonTemporary == json)
            {
                return ResultTemporary;
            }
            else
            {
                // Stored before the try, so text that fails to parse is cached as well; later
                // calls with that text return null from the cache without parsing again.
                JsonTemporary = json;

                try
                {
                    UnityEngine.Debug.Log(json);
                    // Cleared first so that a throw from ToObject leaves null rather than the
                    // previous text's result.
                    ResultTemporary = null;

                    //デシリアライズして返す
                    ResultTemporary = LitJson.JsonMapper.ToObject<FacebookManager.Result>(json);
                    return ResultTemporary;
                }
                catch
                {
                    return null;
                }
            }
        }

        #endregion
    }
}
