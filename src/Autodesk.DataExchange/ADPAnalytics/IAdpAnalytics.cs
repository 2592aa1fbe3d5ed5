namespace Autodesk.DataExchange.ADPAnalytics;

/// <summary>
///     Provides methods to send analytics events.
/// </summary>
internal interface IAdpAnalytics
{
    /// <summary>
    ///     Sends an event for analytics tracking.
    /// </summary>
    /// <param name="adpEvent">The event to be sent.</param>
    /// <returns>True if the event is sent successfully; otherwise, false.</returns>
    bool SendEvent(AdpEvent adpEvent);
}
