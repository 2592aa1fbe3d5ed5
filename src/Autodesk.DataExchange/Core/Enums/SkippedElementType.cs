namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// Skipped Element Log Reason
    /// </summary>
    public enum SkippedElementType
    {
        /// <summary>
        /// Skipped due to failed geometry
        /// </summary>
        Failed,

        /// <summary>
        /// Skipped because it is currently not supported
        /// </summary>
        Unsupported
    }
}
