namespace InventorConnector.CADFramework.Models
{
    /// <summary>
    /// Every property can be set freely and nothing is checked on assignment. IsExchangeVisible
    /// starts true; the others keep their type defaults until set. CreatedDateTime and
    /// ModifiedDateTime are plain strings, so no date format is enforced.
    /// </summary>
    public class ExchangeStoreItem
    {
        /// <summary>
        /// Exchange Collection ID
        /// </summary>
        public string CollectionID { get; set; }
        /// <summary>
        /// Exchange ID
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// File URN
        /// </summary>
        public string FileUrn { get; set; }
        /// <summary>
        /// File Version URN
        /// </summary>
        public string FileVersionUrn { get; set; }
        /// <summary>
        /// Project URN
        /// </summary>
        public string ProjectUrn { get; set; }
        /// <summary>
        /// Folder URN
        /// </summary>
        public string FolderUrn { get; set; }
        /// <summary>
        /// Boolean value indicate that exhcnage is updated to latest
        /// onlt avaliable to manage users from ACCC read web/mobile app
        /// </summary>
        public bool IsExchangeFromRead { get; set; }
        /// <summary>
        /// Exchange GUID (used for import part level exchange)
        /// </summary>
        public Guid ExternalGuid { get; set; }
        /// <summary>
        /// Design View Name
        /// It is active design view where component is added
        /// </summary>
        public string ViewID { get; set; }
        /// <summary>
        /// Model State Name
        /// It is active model state where component is added
        /// </summary>
        public string ModelState { get; set; }
        /// <summary>
        /// Hub ID
        /// </summary>
        public string HubId { get; set; }
        /// <summary>
        /// Exchange Visible
        /// </summary>
        public bool IsExchangeVisible { get; set; } = true;
        /// <summary>
        /// HubRegion like US, EMEA, APAC
        /// </summary>
        public string HubRegion { get; set; }
        /// <summary>
        /// Exchange schema namespace Informations
        /// </summary>
        public string SchemaNamespace { get; set; }
        /// <summary>
        /// Exchange Model Orientation Informations (Y UP, Z UP)
        /// </summary>
        public string ModelOrientation { get; set; }
        /// <summary>
        /// Create DateTime
        /// </summary>
        public string CreatedDateTime { get; set; }
        /// <summary>
        /// Modify DateTime
        /// </summary>
        public string ModifiedDateTime { get; set; }
        /// <summary>
        /// Import Options for Exchange
        /// </summary>
        public ExchangeImportDetails ExchangeImportDetails { get; set; }

        /// <summary>
        /// Validates if the store item has required properties
        /// </summary>
        /// <returns>True if valid, false otherwise</returns>
        public bool IsValid()
        {
            // Only ExchangeID and CollectionID are required. URNs, hub data and ExternalGuid may
            // still be unset on a valid item. Whitespace-only IDs pass, because only null and
            // empty are rejected.
            return !string.IsNullOrEmpty(ExchangeID) && !string.IsNullOrEmpty(CollectionID);
        }

        /// <summary>
        /// Returns a string representation of the exchange store item
        /// </summary>
        /// <returns>String representation</returns>
        public override string ToString()
        {
            // Null values appear as empty text in the interpolated result.
            return $"ExchangeID: {ExchangeID}, CollectionID: {CollectionID}, URN: {FileUrn}";
        }


    }
}
