/*
 * Event with no payload beyond its type name and a fresh message id.
 */
using Autodesk.DataExchange.UI.HostEvents;

namespace Autodesk.DataExchange.UI.HostEvents
{
    internal class RefreshExchangeList : BaseEvent
    {
        public RefreshExchangeList() : base("RefreshExchangeList") { }
    }
}
