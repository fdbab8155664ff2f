/*
 * Names the two request fields sent with a Twitter post, matching Line's keys.
 */
namespace Cross
{
    public static class TwitterPost
    {
        #region Variable
        public const string DeviceId = "device_id";
        public const string Type = "type";
        #endregion
    }
}
