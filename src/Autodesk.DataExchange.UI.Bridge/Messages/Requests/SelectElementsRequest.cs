using Autodesk.DataExchange.UI.Messages.Interfaces;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Messages.Requests
{
    /// <summary>
    /// Message requesting the host to select the specified exchanges instances in the host model.
    /// </summary>
    internal class SelectElementsRequest : BaseRequest
    {
        internal static string GetMessageType() => nameof(SelectElementsRequest);
        /// <summary>
        /// Holds exchange ids, not titles. SelectElementsAsync maps titles to ids before building
        /// this request.
        /// </summary>
        public IEnumerable<string> ExchangeIds { get; set; }
    }
}
