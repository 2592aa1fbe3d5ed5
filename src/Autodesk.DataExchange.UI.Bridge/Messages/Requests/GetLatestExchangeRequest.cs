using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests;

/// <summary>
/// Message requesting the host to get the latest version of the main exchange for the specified DataExchange.
/// The host responds with a GetLatestExchangeResponese.
/// </summary>
internal class GetLatestExchangeRequest : BaseRequest
{
    /// <summary>
    /// Matches the class name, which SendRequestAsync uses as MessageType. Params comes from a
    /// title lookup in LoadLatestExchangeAsync.
    /// </summary>
    internal static string GetMessageType() => nameof(GetLatestExchangeRequest);
    /// <summary>
    /// The parameter containing the DataExchange to get the latest version for.
    /// </summary>
    public Autodesk.DataExchange.Core.Models.DataExchange Params { get; set; }
}
