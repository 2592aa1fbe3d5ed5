using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses;

/// <summary>
/// Message containing the result of creating a new exchange.
/// </summary>
internal class CreateExchangeResponse : BaseResponse
{
    /// <summary>
    /// Creates a new instance of the CreateExchangeResponse class.
    /// </summary>
    /// <param name="originalRequest">The original request that triggered this response.</param>
    /// <param name="exchange">The created exchange.</param>
    internal CreateExchangeResponse(IMessage? originalRequest, Autodesk.DataExchange.Core.Models.DataExchange exchange) : base(originalRequest)
    {
        // Unlike most responses here, the original request may be null. The exchange is stored as
        // given, and null! on the property only quiets nullability warnings.
        this.Exchange = exchange;
    }

    /// <summary>
    /// The created exchange.
    /// </summary>
    public Autodesk.DataExchange.Core.Models.DataExchange Exchange { get; private set; } = null!;
}
