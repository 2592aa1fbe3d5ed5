/*
 * Pairs a search filter with a list of exchanges for the after-get-exchanges event handlers.
 */
using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Core.Events
{
    public class AfterGetExchangesEventArgs : EventArgs
    {
        public ExchangeSearchFilter Filter { get; set; }
        public List<Models.DataExchange> Exchanges { get; set; }
    }
}
