using System.Collections.Generic;

namespace Autodesk.DataExchange.ADPAnalytics;

/// <summary>
///     Represents an event used for analytics tracking.
/// </summary>
internal class AdpEvent
{
    /// <summary>
    ///     Gets or sets the type of the exchange process.
    /// </summary>
    public ExchangeProcessType ExchangeProcessType { get; set; }

    /// <summary>
    ///     Gets or sets the status of the exchange process.
    /// </summary>
    public ExchangeProcessStatus ExchangeProcessStatus { get; set; }

    /// <summary>
    ///     Gets or sets a list of key-value pairs representing event attributes.
    /// </summary>
    public List<KeyValuePair<string, string>> EventAttributes { get; set; } = null!;
}

/// <summary>
///     Enum to define the possible operation status outcomes.
/// </summary>
internal enum ExchangeProcessStatus
{
    /// <summary>
    /// Being first, this is 0, the enum's default, so an AdpEvent whose status is never set reports
    /// Success.
    /// </summary>
    Success,
    Failure,
    AbortedByConnector,
    CancelledByUser,
    /// <summary>
    /// Values are implicit; add new members last so existing ones keep their numbers.
    /// </summary>
    CompletedWithErrors
}
