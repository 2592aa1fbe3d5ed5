using Autodesk.DataExchange.UI.Messages.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.DataExchange.UI.Messages.Responses
{
    /// <summary>
    /// Message containing the result of unloading a collection of exchanges.
    /// </summary>
    internal class UnloadExchangesResponse : BaseResponse
    {
        /// <summary>
        /// etch the list of exchanges ids that were successfully unloaded by the host.
        /// </summary>
        /// <param name="originalRequest"></param>
        /// <param name="unloadedIds"></param>
        internal UnloadExchangesResponse(IMessage? originalRequest, IEnumerable<string> unloadedIds) : base(originalRequest)
        {
            // ToList copies the ids, so later changes to the caller's sequence are not seen. A
            // null sequence throws ArgumentNullException.
            UnloadedIds = unloadedIds.ToList();
        }

        /// <summary>
        /// Contains the list of exchanges ids that were successfully unloaded by the host.
        /// </summary>
        public IEnumerable<string> UnloadedIds { get; private set; }
    }
}
