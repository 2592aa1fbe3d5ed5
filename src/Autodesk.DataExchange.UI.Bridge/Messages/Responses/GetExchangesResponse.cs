using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Response to a GetExchangesRequest that returns the list of DataExchange in a specific IIdentifier
    /// </summary>
    internal class GetExchangesResponse : BaseResponse
    {
        /// <summary>
        /// Upon creation link the original request
        /// </summary>
        /// <param name="originalRequest"></param>
        internal GetExchangesResponse(IMessage originalRequest) : base(originalRequest)
        { }

        /// <summary>
        /// Exposes the live backing list, so later Add calls show up here. Calling Add while this
        /// is being enumerated throws InvalidOperationException.
        /// </summary>
        public IEnumerable<Autodesk.DataExchange.Core.Models.DataExchange> Exchanges => exchanges;

        /// <summary>
        /// No de-duplication is done, and the order of Add calls is the order returned.
        /// </summary>
        internal void Add(Autodesk.DataExchange.Core.Models.DataExchange exchange)
        {
            exchanges.Add(exchange);
        }

        readonly List<Autodesk.DataExchange.Core.Models.DataExchange> exchanges = new List<Autodesk.DataExchange.Core.Models.DataExchange>();
    }
}
