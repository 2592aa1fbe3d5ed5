/*
 * Event carrying a list of exchange ids under the message type "MarkExchangesAsUpdated".
 */
using Autodesk.DataExchange.UI.HostEvents;
using Autodesk.DataExchange.UI.Messages;

namespace Autodesk.DataExchange.UI.HostEvents
{
    internal class MarkExchangesAsUpdated : BaseEvent
    {

        public List<string> ExchangeIds { get; private set; } = new List<string>();

        public MarkExchangesAsUpdated(IEnumerable<string> exchangeIds) : base("MarkExchangesAsUpdated")
        {
            // ToList copies the ids at construction, so later changes to the source sequence don't
            // reach the event; a null sequence throws here.
            ExchangeIds = exchangeIds.ToList();
        }
    }
}
