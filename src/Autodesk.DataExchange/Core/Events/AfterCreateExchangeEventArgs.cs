/*
 * Carries a created exchange to event handlers; the Models prefix stops DataExchange from
 * resolving to the enclosing namespace.
 */
using Autodesk.DataExchange.Core.Models;
using System;

namespace Autodesk.DataExchange.Core.Events
{
    public class AfterCreateExchangeEventArgs : EventArgs
    {
        public Models.DataExchange DataExchange { get; set; }
    }
}
