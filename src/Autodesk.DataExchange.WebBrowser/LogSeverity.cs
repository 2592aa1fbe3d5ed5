namespace Autodesk.DataExchange.WebBrowser
{
    /// <summary>
    /// Severity of a browser log or JavaScript console message.
    /// The LOGSEVERITY_ names are the same values under the browser engine's names.
    /// </summary>
    public enum LogSeverity
    {
        Default,
        Verbose,
        Info,
        Warning,
        Error,
        Disable,

        /// <summary>
        /// Each alias equals its member's value, so ToString may return either name; Disable has no
        /// alias.
        /// </summary>
        LOGSEVERITY_DEFAULT = Default,
        LOGSEVERITY_VERBOSE = Verbose,
        LOGSEVERITY_INFO = Info,
        LOGSEVERITY_WARNING = Warning,
        LOGSEVERITY_ERROR = Error
    }
}
