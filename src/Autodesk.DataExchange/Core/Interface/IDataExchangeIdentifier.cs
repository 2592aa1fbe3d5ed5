namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// The IDs are settable, so Validate reflects only the values present when it is called.
    /// </summary>
    public interface IDataExchangeIdentifier
    {
        string CollectionId { get; set; }
        string ExchangeId { get; set; }
        string HubId { get; set; }

        /// <summary>
        /// Validates an instance.
        /// </summary>
        /// <returns> Returns true if Exchange Identifier is valid, false otherwise.</returns>
        bool Validate();
    }
}
