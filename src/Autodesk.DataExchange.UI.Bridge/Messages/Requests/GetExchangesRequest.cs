using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// GetExchangesRequest is used to request that the host resolve the exchanges for a passed in identifier and filter.
    /// The response is a GetExchangesResponse that contains a list of exchanges.
    /// </summary>
    internal class GetExchangesRequest : BaseRequest
    {
        /// <summary>
        /// Same string as the class name and the MessageType set on send. GetExchangesAsync sends
        /// this with a default filter and leaves Identifier unset.
        /// </summary>
        internal const string GetExchangesRequestStr = nameof(GetExchangesRequest);
        /// <summary>
        /// this is the identifier which is used to resolve the exchange info.
        /// </summary>
        public DataExchangeIdentifier Identifier { get; set; }

        /// <summary>
        /// The filter associated with the exchange
        /// </summary>
        public ExchangeSearchFilter Filter { get; set; }
    }
}
