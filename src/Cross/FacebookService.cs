/*
 * Wraps each server endpoint for the game's Facebook features in a static method that builds a
 * JsonOperation through JsonManager.Create and starts it at once. Every call passes the endpoint
 * URL, then the success, failure and finally callbacks, then the request fields as alternating
 * name and value strings, so integer arguments are converted with ToString first. The started
 * operation is returned for the caller to keep. The two ReflectInviteRewardOfRowId overloads
 * instead return null and start nothing when an argument is missing. The integer-array overload
 * only formats the row ids and hands off to the string overload.
 */
using Common;
using System;

namespace Cross
{
    /// <summary>
    /// Ｆａｃｅｂｏｏｋを用いたＡＰＩを集めたクラス。
    /// </summary>
    public static class FacebookService
    {
        /// <summary>
        /// Ｆａｃｅｂｏｏｋに登録されているユーザーの入力情報を確認する。
        /// </summary>
        public static JsonOperation Login(string deviceId, string userFacebookId, Action<JsonOperation> success = null
            , Action<JsonOperation> failure = null, Action<JsonOperation> @finally = null)
        {
            // Unlike the other methods, all three callbacks are optional here, and any that are
            // omitted are passed to JsonManager.Create as null.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/login"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId);
            // Start runs before the operation is returned, so the callbacks are supplied at
            // creation rather than set on the returned object.
            o.Start();
            return o;
        }

        #region リクエストＡＰＩ
        /// <summary>
        /// 【送り手】リクエストを登録する。招待状を送るときに登録呼出。
        /// </summary>
        public static JsonOperation Invite(string deviceId, string userFacebookId, int type, string receiveFacebookId
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // The type is sent as its decimal text, e.g. 2 becomes "2", because every value in the
            // pair list is a string; the receiver's Facebook id is sent alongside the sender's.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/invite"
                , success, failure, @finally
                , "type", type.ToString(), "device_id", deviceId, "user_facebook_id", userFacebookId, "receive_facebook_id", receiveFacebookId);
            o.Start();
            return o;
        }

        /// <summary>
        /// 【送り手】送ったリクエストのリワードを反映する。招待状を送るときに登録呼出。
        /// </summary>
        public static JsonOperation ReflectInviteReward(string deviceId, string userFacebookId
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Only the device and user ids are sent, with no row or type, in contrast to
            // ReflectInviteRewardOfRowId, which names specific rows.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/reflectInviteReward"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId);
            o.Start();
            return o;
        }

        /// <summary>
        /// 【送り手】送ったリクエストのリワード未反映リストを取得する。
        /// </summary>
        public static JsonOperation LoadUnreflectedInviteList(string deviceId, string userFacebookId, int type
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Sends the same id pair as ReflectInviteReward plus the type field converted to text.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/loadUnreflectedInviteList"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId, "type", type.ToString());
            o.Start();
            return o;
        }

        /// <summary>
        /// 【送り手】指定のリクエスト行でリワードを反映する。
        /// </summary>
        public static JsonOperation ReflectInviteRewardOfRowId(string deviceId, string userFacebookId
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] rowId)
        {
            // A missing device or user id, a null array or an empty array aborts before any
            // request exists. Null is returned and no callback, not even finally, is invoked, so
            // callers must check the result for null.
            if (string.IsNullOrEmpty(deviceId) || string.IsNullOrEmpty(userFacebookId) || rowId == null || rowId.Length <= 0)
                return null;//パラメータが足りないので中止
            // Appends an underscore after each id, e.g. {3, 15, 7} gives "3_15_7_".
            string id = string.Empty;
            for (int i = 0, l = rowId.Length; i < l; i++)
                id += rowId[i] + "_";
            // Drops the trailing underscore, turning "3_15_7_" into "3_15_7". The guard above
            // ensures at least one id, so the string is never empty here and Remove gets a valid
            // index.
            id = id.Remove(id.Length - 1);
            // The string overload repeats the id checks and sends the joined text as row_id.
            return ReflectInviteRewardOfRowId(deviceId, userFacebookId, id, success, failure, @finally);
        }

        /// <summary>
        /// 【送り手】指定のリクエスト行でリワードを反映する。
        /// </summary>
        public static JsonOperation ReflectInviteRewardOfRowId(string deviceId, string userFacebookId, string rowId
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Returns null early, as the array overload does, and also does so for an empty row id
            // string; no callback runs in that case.
            if (string.IsNullOrEmpty(deviceId) || string.IsNullOrEmpty(userFacebookId) || string.IsNullOrEmpty(rowId))
                return null;//パラメータが足りないので中止
            // row_id is passed through unchanged, so callers using this overload directly must
            // supply their own format, such as the underscore-joined list built above.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/reflectInviteRewardOfRowId"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId, "row_id", rowId);
            o.Start();
            return o;
        }
        #endregion

        #region プレゼントＡＰＩ
        /// <summary>
        /// 【受け手】リクエストを登録する。
        /// </summary>
        public static JsonOperation RegisterPresentRequest(string deviceId, string userFacebookId, int type, string receiveFacebookId
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Sends the same fields as Invite, in the order device, user, type, then receiver.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/registerPresentRequest"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId, "type", type.ToString(), "receive_facebook_id", receiveFacebookId);
            o.Start();
            return o;
        }

        /// <summary>
        /// 【受け手】リクエストリストを取得する。
        /// </summary>
        public static JsonOperation GetRequestPresentList(string deviceId, string userFacebookId
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Needs only the caller's ids; no type or row filter is sent.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/getRequestPresentList"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId);
            o.Start();
            return o;
        }

        /// <summary>
        /// 【受け手】あげる。
        /// </summary>
        public static JsonOperation AdmitPresentRequest(string deviceId, string userFacebookId, int rowId
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Acts on a single row whose integer id is sent as text; unlike
            // ReflectInviteRewardOfRowId, there is no multi-row form.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/admitPresentRequest"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId, "row_id", rowId.ToString());
            o.Start();
            return o;
        }

        /// <summary>
        /// 【送り手】プレゼントを受け取る。
        /// </summary>
        public static JsonOperation GetAdmitPresentList(string deviceId, string userFacebookId
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Sends only the caller's ids, like GetRequestPresentList.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/getAdmitPresentList"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId);
            o.Start();
            return o;
        }

        /// <summary>
        /// 【受け手】プレゼントを渡す。
        /// </summary>
        public static JsonOperation ReleasePresent(string deviceId, string userFacebookId, int rowId
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Sends the same fields as AdmitPresentRequest, including one row id as text, to a
            // different endpoint.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/releasePresent"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId, "row_id", rowId.ToString());
            o.Start();
            return o;
        }

        #endregion

        #region ボードＡＰＩ
        /// <summary>
        /// フィードをボードに送る。
        /// </summary>
        public static JsonOperation Feed(string deviceId, string userFacebookId, int type
            , Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Posts the device id, the user id and the type as text.
            var o = JsonManager.Create("https://app.gameserver.example:8080/PuzzliensWeb/rest/facebook/feed"
                , success, failure, @finally
                , "device_id", deviceId, "user_facebook_id", userFacebookId, "type", type.ToString());
            o.Start();
            return o;
        }

        #endregion
    }
}
