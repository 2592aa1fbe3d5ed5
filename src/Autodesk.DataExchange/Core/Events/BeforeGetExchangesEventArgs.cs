/*
 * Exposes a settable search filter so that before-fetch handlers can supply or change it.
 */
using Autodesk.DataExchange.Core.Models;
using System;

namespace Autodesk.DataExchange.Core.Events
{
    public class BeforeGetExchangesEventArgs : EventArgs
    {
        public ExchangeSearchFilter ExchangeSearchFilter { get; set; }
    }
}
