using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// GetExchangeCategoriesRequest is used to request that the host resolve the exchange categories for a passed in identifier.
    /// The response is a GetExchangeCategoriesResponse
    /// </summary>
    internal class GetExchangeCategoriesRequest : BaseRequest
    {
        /// <summary>
        /// Same as the class name, which is the messageType string MessageConverter matches.
        /// Identifier has no default and is null when absent from the JSON.
        /// </summary>
        internal const string GetExchangeCategoriesRequestStr = nameof(GetExchangeCategoriesRequest);
        /// <summary>
        /// this is the exchange identifier which is used to resolve the exchange info.
        /// </summary>
        public DataExchangeIdentifier Identifier { get; set; }
    }
}
