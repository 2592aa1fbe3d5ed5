namespace Autodesk.DataExchange.ADPAnalytics;

/// <summary>
///     Represents the type of exchange process.
/// </summary>
internal enum ExchangeProcessType
{
    CreateExchange,
    LoadExchange,
    LoadLatestExchange,
    DeleteExchange,
    UpdateExchange,
    CreateUpdateExchange,
    CancelExchange,
    /// <summary>
    /// Startup failures are reported before an SDK client exists; see ConnectorContext.
    /// </summary>
    StartupFailure
}
