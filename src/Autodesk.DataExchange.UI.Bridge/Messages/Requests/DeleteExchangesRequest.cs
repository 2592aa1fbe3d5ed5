using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Message requesting the host to delete the specified DataExchanges.
/// The host responds with a GetExchangesRespone.
/// </summary>
internal class DeleteExchangesRequest : BaseRequest
{
    /// <summary>
    /// Same as the class name, which MessageConverter matches exactly as messageType. Params has no
    /// default, so it is null when absent.
    /// </summary>
    internal const string DeleteExchangesRequestStr = nameof(DeleteExchangesRequest);
    /// <summary>
    /// The exchanges to delete.
    /// </summary>
    public IEnumerable<Autodesk.DataExchange.Core.Models.DataExchange> Params { get; set; }
}
