/*
 * Carries the exchange item that was viewed to event handlers.
 */
using System;

namespace Autodesk.DataExchange.Core.Events
{
    public class AfterViewExchangeEventArgs : EventArgs
    {
        public ExchangeItem ExchangeItem { get; set; }
    }
}
