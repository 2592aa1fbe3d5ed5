using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses;

/// <summary>
/// Message containing an updated exchange.
/// </summary>
internal class UpdateExchangeResponse : BaseResponse
{
    /// <summary>
    /// Creates a new instance of the UpdateExchangeRepsonse class.
    /// </summary>
    /// <param name="originalRequest">The original request that triggered this response.</param>
    /// <param name="exchange">The updated exchange.</param>
    internal UpdateExchangeResponse(IMessage originalRequest, Autodesk.DataExchange.Core.Models.DataExchange exchange) : base(originalRequest)
    {
        // Stored as given, with no default. This is the only assignment because the setter is
        // private, so a null argument leaves Exchange null.
        this.Exchange = exchange;
    }

    /// <summary>
    /// The updated exchange.
    /// </summary>
    public Autodesk.DataExchange.Core.Models.DataExchange Exchange { get; private set; }
}
