namespace Autodesk.DataExchange.ADPAnalytics;

/// <summary>
///     Describes the connector and its host for analytics events sent before the SDK client exists (startup failures).
/// </summary>
internal class ConnectorContext
{
    /// <summary>
    ///     Gets or sets the display name of the connector.
    /// </summary>
    public string ConnectorName { get; set; }

    /// <summary>
    ///     Gets or sets the version of the connector.
    /// </summary>
    public string ConnectorVersion { get; set; }

    /// <summary>
    ///     Gets or sets the name of the host application.
    /// </summary>
    public string HostAppName { get; set; }

    /// <summary>
    ///     Gets or sets the version of the host application.
    /// </summary>
    public string HostAppVersion { get; set; }

    /// <summary>
    ///     Gets or sets the id of the host application.
    /// </summary>
    public string HostAppId { get; set; }

    /// <summary>
    ///     Gets or sets the version of the Data Exchange SDK.
    /// </summary>
    public string SdkVersion { get; set; }

    /// <summary>
    ///     Gets or sets the .NET runtime the connector runs on.
    /// </summary>
    public string DotNetVersion { get; set; }
}
