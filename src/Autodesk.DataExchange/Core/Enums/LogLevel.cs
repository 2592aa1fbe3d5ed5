namespace Autodesk.DataExchange.Core.Enums
{
    /// <summary>
    /// Log level type for logging
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Values rise with severity from 0 to 5; keep this order when adding levels.
        /// </summary>
        Verbose = 0,
        Debug = 1,
        Information = 2,
        Warning = 3,
        Error = 4,
        Fatal = 5,
    }
}
