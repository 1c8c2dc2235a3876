namespace GooglePlayGames
{
    /// <summary>
    /// The client version of this plugin.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The version key, which is retrievable in game on Android to check the client version.
        /// </summary>
        public const string VersionKeyCPP = "00911";
        /// <summary>
        /// Uses the same five-digit layout as the other version keys.
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// An incrementing number that represents the client major version.
        /// </summary>
        public const int VersionInt = 2336;

        /// <summary>
        /// A human-readable string for the client major version.
        /// </summary>
        public const string VersionString = "0.9.20";
		/// <summary>
		/// Same digits as VersionString without dots, minor part padded to two places; update both
		/// together.
		/// </summary>
		public const string VersionKey = "00920";

        /// <summary>
        /// The minimum GMSCore version code which satisfies this client of the plugin.
        /// </summary>
        public const int MinGmsCoreVersionCode = 0;
    }
}
