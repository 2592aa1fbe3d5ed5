/*
 * Carries the loaded exchange items in a public field, not a property.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Core.Events
{
    public class ExchangesLoadedEventArgs : EventArgs
    {
        public IEnumerable<ExchangeItem> Exchanges;
    }
}
