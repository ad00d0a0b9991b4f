namespace GooglePlayGames
{
    /// <summary>
    /// This class is generated.  Please do not change it manually.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// VersionInt and VersionString describe the same release.
        /// </summary>
        public const int VersionInt = 2306;
        public const string VersionString = "0.9.02";

        public const long MinGmsCoreVersionCode = 4452000L;
    }
}
