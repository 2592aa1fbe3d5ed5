/*
 * Identifies an updated exchange, collection and revision; the update time is kept as an unparsed
 * string.
 */
using System;

namespace Autodesk.DataExchange.Core.Events
{
    public class ExchangeUpdatedEventArgs : EventArgs
    {
        public string ExchangeID { get; set; }
        public string CollectionID { get; set; }
        public string RevisionID { get; set; }
        public string UpdateTime { get; set; }
    }
}
