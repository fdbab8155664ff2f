namespace GooglePlayGames
{
    public class PluginVersion
    {
        /// <summary>
        /// The plugin version as an int.
        /// </summary>
        public const int VersionInt = 2306;

        /// <summary>
        /// The plugin version string.
        /// </summary>
        public const string VersionString = "0.9.02";

        /// <summary>
        /// The minimum google play services (google services to be exact) version required by the plugin for v1 api.
        /// This corresponds to 4.4.52,   as the last 3 digits don't matter.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000L;
    }
}
