using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Request to open the log file from the host
/// </summary>
internal class ShowLogFileRequest : BaseRequest
{
    /// <summary>
    /// Carries no payload; the message type alone tells the host what to do.
    /// </summary>
    internal static string GetMessageType() => nameof(ShowLogFileRequest);
    // Need this constructor here so our custom JSonSerializer can work properly
    public ShowLogFileRequest() : base() { }
}
