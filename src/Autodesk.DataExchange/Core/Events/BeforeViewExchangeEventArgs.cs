/*
 * Carries the exchange item about to be viewed to event handlers.
 */
using System;

namespace Autodesk.DataExchange.Core.Events
{
    public class BeforeViewExchangeEventArgs : EventArgs
    {
        public ExchangeItem ExchangeItem { get; set; }
    }
}
