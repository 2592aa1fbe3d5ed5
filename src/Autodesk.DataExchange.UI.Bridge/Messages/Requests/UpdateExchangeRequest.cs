using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Message requesting the host to update the specified DataExchange.
/// The host responds with an UpdateExchangeResponse.
/// </summary>
internal class UpdateExchangeRequest : BaseRequest
{
    /// <summary>
    /// The exchange to update.
    /// </summary>
    public Autodesk.DataExchange.Core.Models.DataExchange Params { get; set; }
}
