/*
 * Holds the string keys shared across the utility. These are the attribute names written into each
 * exchange_N attribute set, the names of four Inventor property sets, unit template type names,
 * and a map from a property's display name to the property set that holds it. Every member is a
 * constant or static, so the class is only read, never instantiated.
 */
using System.Collections.Generic;

namespace Inventor24CADUtility.Models
{
    class Constants
    {
        public const string collectionID = "CollectionID";
        public const string exchangeID = "ExchangeID";
        /// <summary>
        /// FileUrn is the key AttributeManager matches on to decide whether an exchange already has
        /// a set. Changing this value would stop sets saved under the old name from being found.
        /// </summary>
        public const string fileURN = "FileUrn";
        /// <summary>
        /// The constant is called fileVersionID, but the stored key is FileVersionUrn. Its value is
        /// compared to detect a new revision of an exchange.
        /// </summary>
        public const string fileVersionID = "FileVersionUrn";
        public const string projectURN = "ProjectUrn";
        public const string externalGUID = "ExternalGUID";
        public const string folderUrn = "FolderUrn";
        public const string IsExchangeFromRead = "IsExchangeFromRead";
        public const string viewID = "ViewID";
        public const string modelState = "ModelState";
        public const string hubID = "HubId";
        public const string hubRegion = "HubRegion";
        public const string schemaNamespace = "SchemaNamespace";
        public const string modelOrientation = "ModelOrientation";
        public const string createdDateTime = "CreatedDateTime";
        public const string modifiedDateTime = "ModifiedDateTime";
        /// <summary>
        /// A set saved without this key is treated as changed and rebuilt on the next update.
        /// </summary>
        public const string isExchangeVisible = "IsExchangeVisible";
        /// <summary>
        /// This key holds JSON produced by Newtonsoft serialization and is written only when import
        /// details exist.
        /// </summary>
        public const string exchangeImportDetails = "ExchangeImportDetails";

        // Property Sets
        public const string documentSummaryPropertySet = "Inventor Document Summary Information";
        /// <summary>
        /// These names appear again as literal values in propertyToSetMap rather than through these
        /// constants, so renaming one means editing both places.
        /// </summary>
        public const string summaryInformationPropertySet = "Inventor Summary Information";
        public const string designTrackingPropertySet = "Design Tracking Properties";
        public const string customPropertySet = "Inventor User Defined Properties";

        public const string templateTypeMetric = "Metric";
        public const string templateTypeImperial = "Imperial";
        public const string templateTypeFoot = "Foot";
        public const string templateTypeEnglish = "English";

        /// <summary>
        /// The protected constructor allows instantiation only from within the class or a subclass.
        /// Since all members are const or static, no instance is needed.
        /// </summary>
        protected Constants()
        {
        }

        /// <summary>
        /// Lookup ignores case through OrdinalIgnoreCase, so "author" and "AUTHOR" both resolve to
        /// Inventor Summary Information. A name absent from the map, such as a user-defined
        /// property, makes the indexer throw KeyNotFoundException, while TryGetValue returns false.
        /// Keys must stay unique ignoring case, or the static initializer throws on first use of
        /// the class.
        /// </summary>
        public static readonly Dictionary<string, string> propertyToSetMap = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            // Summary Information
            {"Author", "Inventor Summary Information"},
            {"Comments", "Inventor Summary Information"},
            {"Keywords", "Inventor Summary Information"},
            {"Last Saved By", "Inventor Summary Information"},
            {"Thumbnail", "Inventor Summary Information"},
            {"Revision Number", "Inventor Summary Information"},
            {"Subject", "Inventor Summary Information"},
            {"Title", "Inventor Summary Information"},
            // Document Summary Information
            {"Category", "Inventor Document Summary Information"},
            {"Company", "Inventor Document Summary Information"},
            {"Manager", "Inventor Document Summary Information"},
            // Design Tracking Properties
            {"Appearance", "Design Tracking Properties"},
            {"Authority", "Design Tracking Properties"},
            {"Catalog Web Link", "Design Tracking Properties"},
            {"Categories", "Design Tracking Properties"},
            {"Checked By", "Design Tracking Properties"},
            {"Cost", "Design Tracking Properties"},
            {"Cost Center", "Design Tracking Properties"},
            {"Creation Time", "Design Tracking Properties"},
            {"Date Checked", "Design Tracking Properties"},
            {"Defer Updates", "Design Tracking Properties"},
            {"Density", "Design Tracking Properties"},
            {"Description", "Design Tracking Properties"},
            {"Design Status", "Design Tracking Properties"},
            {"Designer", "Design Tracking Properties"},
            {"Document SubType", "Design Tracking Properties"},
            {"Document SubType Name", "Design Tracking Properties"},
            {"Engineer", "Design Tracking Properties"},
            {"Engr Approved By", "Design Tracking Properties"},
            {"Engr Date Approved", "Design Tracking Properties"},
            {"External Property Revision Id", "Design Tracking Properties"},
            {"Flat Pattern Area", "Design Tracking Properties"},
            {"Flat Pattern Defer Update", "Design Tracking Properties"},
            {"Flat Pattern Length", "Design Tracking Properties"},
            {"Flat Pattern Width", "Design Tracking Properties"},
            {"Language", "Design Tracking Properties"},
            {"Last Updated With", "Design Tracking Properties"},
            {"Manufacturer", "Design Tracking Properties"},
            {"Mass", "Design Tracking Properties"},
            {"Material", "Design Tracking Properties"},
            {"Material Identifier", "Design Tracking Properties"},
            {"Mfg Approved By", "Design Tracking Properties"},
            {"Mfg Date Approved", "Design Tracking Properties"},
            {"Parameterized Template", "Design Tracking Properties"},
            {"Part Icon", "Design Tracking Properties"},
            {"Part Number", "Design Tracking Properties"},
            {"Part Property Revision Id", "Design Tracking Properties"},
            {"Project", "Design Tracking Properties"},
            {"Proxy Refresh Date", "Design Tracking Properties"},
            {"Size Designation", "Design Tracking Properties"},
            {"Standard", "Design Tracking Properties"},
            {"Standard Revision", "Design Tracking Properties"},
            {"Standards Organization", "Design Tracking Properties"},
            {"Stock Number", "Design Tracking Properties"},
            {"SurfaceArea", "Design Tracking Properties"},
            {"Template Row", "Design Tracking Properties"},
            {"User Status", "Design Tracking Properties"},
            {"Valid Massprops", "Design Tracking Properties"},
            {"Vendor", "Design Tracking Properties"},
            {"Volume", "Design Tracking Properties"},
            {"Weld Material", "Design Tracking Properties"}
        };
    }
}
