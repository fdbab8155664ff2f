/*
 * Names the two request fields sent with a Line post.
 */
namespace Cross
{
    public static class LinePost
    {
        #region Variable
        public const string DeviceId = "device_id";
        public const string Type = "type";
        #endregion
    }
}
