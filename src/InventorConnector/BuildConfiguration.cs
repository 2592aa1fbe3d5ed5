namespace InventorConnector
{
    /// <summary>
    /// Compile-time constants identifying which variant of the connector is being built.
    /// </summary>
    internal static class BuildConfiguration
    {
        public const string Name = "Release";
        /// <summary>
        /// Set to false, both suffix methods return tags built from Name and NonProductionTag
        /// instead of empty strings.
        /// </summary>
        public const bool IsProductionBuild = true;
        public const string NonProductionTag = "NOT FOR PRODUCTION USE";

        /// <summary>
        /// Returns the suffix to append to the connector version for NP builds, or empty string for production.
        /// </summary>
        public static string GetVersionSuffix()
        {
            // The leading space lets callers append this directly to the version text.
            return (IsProductionBuild) ? string.Empty : $" ({Name})"; // e.g. "v23 (QA2)"
        }

        /// <summary>
        /// Returns an additional suffix tag for NP builds, or empty string for production.
        /// </summary>
        public static string GetDisplayTag()
        {
            return (IsProductionBuild) ? string.Empty : $" - ({NonProductionTag})";
        }
    }
}
