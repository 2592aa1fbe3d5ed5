using Newtonsoft.Json;

namespace Autodesk.DataExchange.Insights.SessionManager
{
    /// <summary>
    /// Model to hold all details about an Exchange
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    internal class ExchangeInfo
    {
        /// <summary>
        /// Every member is nullable and is left out of the JSON when null, so any subset may be
        /// set.
        /// </summary>
        public string? ExchangeId;

        public string? CollectionId;
        
        public string? HubId;
        
        public string? HubRegion;
        
        public string? UpdatedBy;
        /// <summary>
        /// Name of the exchange.
        /// </summary>
        public string? ExchangeName;
        
        /// <summary>
        /// Folder the exchange is sitting ina  collection.
        /// </summary>
        public string? FolderName;
        
        /// <summary>
        /// Folder Urn of the folder.
        /// </summary>
        public string? FolderId;
    }
}
