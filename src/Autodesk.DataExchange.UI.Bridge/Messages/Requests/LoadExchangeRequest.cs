using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Message requesting the host to load the specified DataExchange.
/// The host responds with a LoadExchangeRespone.
/// </summary>
internal class LoadExchangeRequest : BaseRequest
{
    /// <summary>
    /// LoadExchangeAsync sends this only after the advanced load options form has been committed.
    /// </summary>
    internal static string GetMessageType() => nameof(LoadExchangeRequest);
    /// <summary>
    /// The exchange identifier.
    /// </summary>
    public DataExchangeIdentifier Identifier { get; set; }
}
