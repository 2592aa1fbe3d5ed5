/*
 * Event carrying an exchange name string under the message type "SetExchangeName", with a fresh
 * message id.
 */
using Autodesk.DataExchange.UI.HostEvents;

namespace Autodesk.DataExchange.UI.HostEvents
{
    internal class SetExchangeName : BaseEvent
    {

        public string ExchangeName { get; private set; } = String.Empty;

        public SetExchangeName(string exchangeName) : base("SetExchangeName")
        {
            ExchangeName=exchangeName;
        }
    }
}
