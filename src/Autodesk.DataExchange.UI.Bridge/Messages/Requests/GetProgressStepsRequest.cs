using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Request to retrieve the progress step events for a given operation.
/// </summary>
internal class GetProgressStepsRequest : BaseRequest
{
    /// <summary>
    /// The message type string equals the class name, so a rename changes what the host receives.
    /// </summary>
    internal static string GetMessageType() => nameof(GetProgressStepsRequest);
    /// <summary>
    /// Name of the DataExchangeLibrary operation to query for progress step events.
    /// </summary>
    public string? Operation { get; set; }
}
