using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Message requesting the host to unload the specified DataExchanges.
/// The host responds with a UnloadExchangesResponse.
/// </summary>
internal class UnloadExchangesRequest : BaseRequest
{
    /// <summary>
    /// The exchanges to unload.
    /// </summary>
    public IEnumerable<Autodesk.DataExchange.Core.Models.DataExchange> Params { get; set; }
}
