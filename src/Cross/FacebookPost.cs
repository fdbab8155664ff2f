/*
 * Names the request fields sent with a Facebook post, as compile-time string constants.
 */
namespace Cross
{
    public static class FacebookPost
    {
        #region Variable
        /// <summary>
        /// Same key string as in the Line and Twitter posts.
        /// </summary>
        public const string DeviceId = "device_id";
        public const string UserFacebookId = "user_facebook_id";
        public const string ReceiveFacebookId = "receive_facebook_id";
        public const string RowId = "row_id";
        public const string Type = "type";
        #endregion
    }
}
