using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Responses;

/// <summary>
/// Message containing the link to a project, folder or exchange.
/// </summary>
internal class GetExchangeLinkResponse : BaseResponse
{
    /// <summary>
    /// Creates a new instance of the GetExchangeLinkResponse class.
    /// </summary>
    /// <param name="originalRequest">The original request that triggered this response.</param>
    /// <param name="url">The url.</param>
    internal GetExchangeLinkResponse(IMessage originalRequest, string url) : base(originalRequest)
    {
        // The url is stored unchanged. No check is made here that it is non-empty or well formed.
        this.Url = url;
    }

    /// <summary>
    /// The url.
    /// </summary>
    public string Url { get; private set; }
}
