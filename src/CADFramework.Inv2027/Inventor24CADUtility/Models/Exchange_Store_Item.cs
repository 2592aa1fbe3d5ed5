/*
 * Holds the identifiers and settings of one exchange record, linking it to its file, version,
 * project, folder and hub, plus timestamps and import details. Every property is a plain get/set
 * with no checks; only IsValid applies a rule.
 */
using System;

namespace Inventor24CADUtility.Models
{
    public class ExchangeStoreItem
    {
        public string CollectionID { get; set; }

        public string ExchangeID { get; set; }

        public string FileUrn { get; set; }

        public string FileVersionUrn { get; set; }

        public string ProjectUrn { get; set; }

        public string FolderUrn { get; set; }

        public bool IsExchangeFromRead { get; set; }

        public Guid ExternalGuid { get; set; }

        /// <summary>
        /// Starts as true, so an item built without setting this property counts as visible.
        /// </summary>
        public bool IsExchangeVisible { get; set; } = true;

        public string ViewID { get; set; }

        public string ModelState { get; set; }

        public string HubId { get; set; }

        public string HubRegion { get; set; }

        public string SchemaNamespace { get; set; }

        public string ModelOrientation { get; set; }

        public string CreatedDateTime { get; set; }

        public string ModifiedDateTime { get; set; }

        public ExchangeImportDetails ExchangeImportDetails { get; set; }

        public bool IsValid()
        {
            // Only ExchangeID and CollectionID are checked: an item with both set but no FileUrn,
            // project or hub still passes, while null or empty in either fails.
            return !string.IsNullOrEmpty(ExchangeID) && !string.IsNullOrEmpty(CollectionID);
        }

        public override string ToString()
        {
            return "ExchangeID: " + ExchangeID + ", CollectionID: " + CollectionID + ", URN: " + FileUrn;
        }
    }
}
