using Autodesk.DataExchange.UI.Messages.Interfaces;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Message requesting the host to set the specified exchanges instances visible or not in the host model.
/// </summary>
internal class SetExchangeVisibilityRequest : BaseRequest
{
    internal static string GetMessageType() => nameof(SetExchangeVisibilityRequest);
    public IEnumerable<string> ExchangeIds { get; set; }
    /// <summary>
    /// Applies to every id in ExchangeIds: true shows those instances and false hides them.
    /// </summary>
    public bool Visible { get; set; }
}
