/*
 * Pairs an exchange item with a cancellation token for the awaited get-latest handlers.
 */
using System;
using System.Threading;

namespace Autodesk.DataExchange.Core.Events
{
    public class GetLatestExchangeDetailsEventArgs: EventArgs
    {
        public ExchangeItem ExchangeItem { get; set; }
        public CancellationToken CancellationToken { get; set; }
    }
}
