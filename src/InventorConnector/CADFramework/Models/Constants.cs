using System;
using System.Collections.Generic;
using System.Linq;

namespace InventorConnector.CADFramework.Models
{
    /// <summary>
    /// Holds the attribute names and property set names as shared string constants. Because these
    /// are const, their values are copied into every caller at build time.
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// These strings are the keys that attributes are saved and read under. If a value changes,
        /// a lookup under the new name will not see attributes saved under the old one.
        /// </summary>
        public const string collectionID = "CollectionID"; //Attribute name for collection ID
        public const string exchangeID = "ExchangeID"; //Attribute name for exchange ID
        public const string fileURN = "FileUrn"; //Attribute name for file ID
        /// <summary>
        /// The stored name is "FileVersionUrn", not the field name, so always go through this
        /// constant rather than typing the string.
        /// </summary>
        public const string fileVersionID = "FileVersionUrn"; //Attribute name for file version ID

        public const string projectURN = "ProjectUrn"; //Attribute name for project ID

        public const string externalGUID = "ExternalGUID"; //Attribute name storing the external GUID of the exchange
        public const string folderUrn = "FolderUrn"; //Attribute name for folder ID
        public const string IsExchangeFromRead = "IsExchangeFromRead"; //Attribute name to know exchange created in current session from server
        public const string viewID = "ViewID"; //Attribute name for current view when exchange was added
        public const string modelState = "ModelState"; //Attribute name for current model state when exchange was added
        public const string hubID = "HubId"; //Attribute name for HubId
        public const string hubRegion = "HubRegion"; //Attribute name for hub region
        public const string schemaNamespace = "SchemaNamespace"; //Attribute name for schema namespace
        public const string modelOrientation = "ModelOrientation"; //Attribute name for model orientation
        public const string createdDateTime = "CreatedDateTime"; //Attribute name for model created date
        public const string modifiedDateTime = "ModifiedDateTime"; //Attribute name for model modified date
        public const string isExchangeVisible = "IsExchangeVisible";	//Attribute name for model visibility state
        /// <summary>
        /// The value saved under this name is a JSON string, not a single scalar. Readers have to
        /// deserialize it.
        /// </summary>
        public const string exchangeImportDetails = "ExchangeImportDetails"; // Attribute name used to store JSON of ExchangeImportDetails



        /// <summary>
        /// These set names must match the values in propertyToSetMap exactly. The map spells out
        /// its own literals instead of using these constants, so a change here has to be made there
        /// too.
        /// </summary>
        public const string documentSummaryPropertySet = "Inventor Document Summary Information"; //Property set name used to store document summary information
        public const string summaryInformationPropertySet = "Inventor Summary Information"; //Property set name used to store summary information 
        public const string designTrackingPropertySet = "Design Tracking Properties"; //Property set name used to store design tracking information 
        /// <summary>
        /// No entry in propertyToSetMap points to this set. A property name missing from the map
        /// gets no set from it; map keys compare case-insensitively, so "author" and "Author" find
        /// the same entry.
        /// </summary>
        public const string customPropertySet = "Inventor User Defined Properties";

        public const string templateTypeMetric = "Metric";
        public const string templateTypeImperial = "Imperial";
        public const string templateTypeFoot = "Foot";
        public const string templateTypeEnglish = "English";

        /// <summary>
        /// The protected constructor blocks direct construction while still letting a derived type
        /// exist. All members are const or static, so no instance is ever needed.
        /// </summary>
        protected Constants()
        {
        }

        // Mapping of properties to their respective property set
        public static readonly Dictionary<string, string> propertyToSetMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // Inventor Summary Information
            { "Author", "Inventor Summary Information" },
            { "Comments", "Inventor Summary Information" },
            { "Keywords", "Inventor Summary Information" },
            { "Last Saved By", "Inventor Summary Information" },
            { "Thumbnail", "Inventor Summary Information" },
            { "Revision Number", "Inventor Summary Information" },
            { "Subject", "Inventor Summary Information" },
            { "Title", "Inventor Summary Information" },

            // Inventor Document Summary Information
            { "Category", "Inventor Document Summary Information" },
            { "Company", "Inventor Document Summary Information" },
            { "Manager", "Inventor Document Summary Information" },

            // Design Tracking Properties
            { "Appearance", "Design Tracking Properties" },
            { "Authority", "Design Tracking Properties" },
            { "Catalog Web Link", "Design Tracking Properties" },
            { "Categories", "Design Tracking Properties" },
            { "Checked By", "Design Tracking Properties" },
            { "Cost", "Design Tracking Properties" },
            { "Cost Center", "Design Tracking Properties" },
            { "Creation Time", "Design Tracking Properties" },
            { "Date Checked", "Design Tracking Properties" },
            { "Defer Updates", "Design Tracking Properties" },
            { "Density", "Design Tracking Properties" },
            { "Description", "Design Tracking Properties" },
            { "Design Status", "Design Tracking Properties" },
            { "Designer", "Design Tracking Properties" },
            { "Document SubType", "Design Tracking Properties" },
            { "Document SubType Name", "Design Tracking Properties" },
            { "Engineer", "Design Tracking Properties" },
            { "Engr Approved By", "Design Tracking Properties" },
            { "Engr Date Approved", "Design Tracking Properties" },
            { "External Property Revision Id", "Design Tracking Properties" },
            { "Flat Pattern Area", "Design Tracking Properties" },
            { "Flat Pattern Defer Update", "Design Tracking Properties" },
            { "Flat Pattern Length", "Design Tracking Properties" },
            { "Flat Pattern Width", "Design Tracking Properties" },
            { "Language", "Design Tracking Properties" },
            { "Last Updated With", "Design Tracking Properties" },
            { "Manufacturer", "Design Tracking Properties" },
            { "Mass", "Design Tracking Properties" },
            { "Material", "Design Tracking Properties" },
            { "Material Identifier", "Design Tracking Properties" },
            { "Mfg Approved By", "Design Tracking Properties" },
            { "Mfg Date Approved", "Design Tracking Properties" },
            { "Parameterized Template", "Design Tracking Properties" },
            { "Part Icon", "Design Tracking Properties" },
            { "Part Number", "Design Tracking Properties" },
            { "Part Property Revision Id", "Design Tracking Properties" },
            { "Project", "Design Tracking Properties" },
            { "Proxy Refresh Date", "Design Tracking Properties" },
            { "Size Designation", "Design Tracking Properties" },
            { "Standard", "Design Tracking Properties" },
            { "Standard Revision", "Design Tracking Properties" },
            { "Standards Organization", "Design Tracking Properties" },
            { "Stock Number", "Design Tracking Properties" },
            { "SurfaceArea", "Design Tracking Properties" },
            { "Template Row", "Design Tracking Properties" },
            { "User Status", "Design Tracking Properties" },
            { "Valid Massprops", "Design Tracking Properties" },
            { "Vendor", "Design Tracking Properties" },
            { "Volume", "Design Tracking Properties" },
            { "Weld Material", "Design Tracking Properties" }
        }; 
    }
}
