namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// Plain data holder. UpdateTime stays a string, so any parsing or time zone handling is left
    /// to the consumer.
    /// </summary>
    public class ExchangeUpdatedEventData
    {
        /// <summary>
        /// ID of the updated Exchange.
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// Collection Id of the Exchange.
        /// </summary>
        public string CollectionID { get; set; }

        /// <summary>
        /// Revision Id of the Exchange.
        /// </summary>
        public string RevisionID { get; set; }

        /// <summary>
        /// Timestamp of the Exchange Update.
        /// </summary>
        public string UpdateTime { get; set; }
    }
}
