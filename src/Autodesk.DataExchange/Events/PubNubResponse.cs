/*
 * Models one received event: an envelope of nullable string fields plus a nested EventData
 * carrying the collection, exchange and revision identifiers.
 */
namespace Autodesk.DataExchange.Events
{
    using System;

    /// <summary>
    /// Deriving from EventArgs lets it serve as a standard event argument.
    /// </summary>
    internal class PubNubResponse : EventArgs
    {
        public string? ID { get; set; }
        public string? Source { get; set; }
        public string? Specversion { get; set; }
        public string? Type { get; set; }
        public string? Subject { get; set; }
        public string? Time { get; set; }
        public string? Traceparent { get; set; }
        public EventData? Data { get; set; }
    }

    internal class EventData
    {
        public string? CollectionUrn { get; set; }
        public string? Type { get; set; }
        public string? Url { get; set; }
        public string? ExchangeID { get; set; }
        public string? CollectionID { get; set; }
        public string? RevisionID { get; set; }
    }
}
