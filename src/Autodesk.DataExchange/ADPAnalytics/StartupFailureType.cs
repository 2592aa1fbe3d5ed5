namespace Autodesk.DataExchange.ADPAnalytics;

/// <summary>
///     The kind of failure that stopped a connector from starting, reported to analytics.
/// </summary>
internal enum StartupFailureType
{
    /// <summary>
    /// First member, so it is the value of any unset StartupFailureType field.
    /// </summary>
    Unknown,
    FileAccessDenied,
    MissingDependency,
    ConfigurationError,
    Timeout,
    NetworkError,
    Other
}
