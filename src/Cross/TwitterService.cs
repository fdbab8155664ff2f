using System;

namespace Cross
{
    /// <summary>
    /// Twitterサービスを提供するクラスです。
    /// </summary>
    public static class TwitterService
    {
        #region Method
        /// <summary>
        /// ツイートをします。
        /// </summary>
        /// <param name="deviceId">デバイスのID。</param>
        /// <param name="type">Application の種類。</param>
        /// <param name="success">JSON の操作成功時の処理。</param>
        /// <param name="failure">JSON の操作失敗時の処理。</param>
        /// <param name="finally">JSON の操作終了時の処理。</param>
        /// <returns>操作オブジェクト。</returns>
        public static JsonOperation Tweet(string deviceId, int type,
            Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            JsonOperation operation = JsonManager.Create("https://game-server.example:8080/PuzzliensWeb/rest/twitter/tweet",
                success, failure, @finally, "device_id", deviceId, "type", type.ToString());
            operation.Start();
            return operation;
        }
        #endregion
    }
}
