/*
 * Reports modified exchanges as two separate sequences, IDs and names; nothing here keeps them
 * aligned or of equal length.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.DataExchange.Core.Events
{
    public class ExchangesModifiedEventArgs : EventArgs
    {
        public IEnumerable<string> ExchangeIds
        {
            get;
            set;
        }

        public IEnumerable<string> ExchangeNames
        {
            get;
            set;
        }
    }
}
