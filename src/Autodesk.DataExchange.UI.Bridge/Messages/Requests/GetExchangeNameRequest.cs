using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Request to retrieve the name of the host instance. The host responds with a GetExchangeNameRespons.
    /// </summary>
    internal class GetExchangeNameRequest : BaseRequest
    {
    }
}
