using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Request to check if a new version of both the connector is available
/// </summary>
internal class CheckConnectorUpdatesRequest : BaseRequest
{
    /// <summary>
    /// Equals the class name, which is the messageType string MessageConverter matches. Renaming
    /// the class changes the wire name.
    /// </summary>
    internal const string CheckConnectorUpdatesRequestStr = nameof(CheckConnectorUpdatesRequest);
    // Need this constructor here so our custom JSonSerializer can work properly
    public CheckConnectorUpdatesRequest() : base() { }
}
