namespace Autodesk.DataExchange.Interface.DesignTranslator
{
    /// <summary>
    /// Extends the input options with the access token and the collection and exchange ids.
    /// </summary>
    internal interface IDXInputOptions : IInputOptions, IOptions
    {
        /// <summary>
        /// The access token.
        /// </summary>
        string AccessToken { get; set; }

        /// <summary>
        /// The unique identifier for the collection.
        /// </summary>
        string CollectionId { get; set; }

        /// <summary>
        /// The unique identifier for the exchange.
        /// </summary>
        string ExchangeId { get; set; }
    }
}
