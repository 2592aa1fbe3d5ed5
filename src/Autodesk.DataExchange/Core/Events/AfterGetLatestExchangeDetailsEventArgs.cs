/*
 * Carries one exchange item to the after-get-latest-details event handlers.
 */
using System;

namespace Autodesk.DataExchange.Core.Events
{
    public class AfterGetLatestExchangeDetailsEventArgs : EventArgs
    {
        public ExchangeItem ExchangeItem { get; set; }
    }
}
