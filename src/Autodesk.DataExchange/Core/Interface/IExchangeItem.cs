using Autodesk.DataExchange.Core.Enums;
using System;

namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// Display-oriented view of one exchange. Dates appear in two forms: CreatedDateTime and
    /// LastModifiedDate are strings meant for showing, while LastModified is a DateTime, so setting
    /// one does not change the other. IsChecked marks the user's selection for a pending operation,
    /// as distinct from data describing the exchange itself. FileVersion and FileVersionURN are
    /// separate fields, one for the version information and one for the URN. ProjectType is
    /// non-nullable, which matches IDataExchange but not IExchangeInput. IsExchangeFromRead and
    /// IsUpdateEnabled are independent flags, so each must be set on its own.
    /// </summary>
    public interface IExchangeItem
    {
        /// <summary>
        /// Gets or set the container ID
        /// </summary>
        string ContainerID { get; set; }

        /// <summary>
        /// Gets or sets the owner
        /// </summary>
        string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the creation date and time
        /// </summary>
        string CreatedDateTime { get; set; }

        /// <summary>
        /// Gets or sets the description for the exchange
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for this exchange item
        /// </summary>
        string ExchangeID { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail for the exchange
        /// </summary>
        string ExchangeThumnail { get; set; }

        /// <summary>
        /// Gets or sets an alternative unique identifier for an derived from the SourceProvider instance being tracked, for example:
        /// a SourceProvider for Revit might store a unique element ID for the Revit element being Exchanged.
        /// </summary>
        Guid ExternalGuid { get; set; }

        /// <summary>
        /// Gets or sets the ID of the file source
        /// </summary>
        string FileURN { get; set; }

        /// <summary>
        /// Gets or sets the version information for the file source
        /// </summary>
        string FileVersion { get; set; }

        /// <summary>
        /// Gets or sets the lineage of the specific file source version (URN)
        /// </summary>
        string FileVersionURN { get; set; }

        /// <summary>
        /// Gets or sets the folder URN
        /// </summary>
        string FolderURN { get; set; }

        /// <summary>
        /// Gets or sets the Folder Title
        /// </summary>
        string FolderTitle { get; set; }

        /// <summary>
        /// Gest or sets the hub id
        /// </summary>
        string HubId { get; set; }

        /// <summary>
        /// Gest or sets the hub region
        /// </summary>
        string HubRegion { get; set; }

        /// <summary>
        /// Gets or sets the flag to indicate whether the exchange is selected by the user for the desired operation
        /// </summary>
        /// <remarks> This flag is also used to select one or more exchanges to reference in Autodesk Model Derivative</remarks> 
        bool IsChecked { get; set; }

        /// <summary>
        /// Gets whether the exchange is broken.
        /// </summary>
        bool IsExchangeFromRead { get; set; }

        /// <summary>
        /// Gets or sets the flag to inidcate whether the source data for this item is avaialble, and the ExchangeIdentifier can be used to Update the 
        /// </summary>
        bool IsUpdateEnabled { get; set; }

        /// <summary>
        /// Gets or sets the time of the last update to this exchange
        /// </summary>
        DateTime LastModified { get; set; }

        /// <summary>
        /// Gets or sets the user who updated the source for the exchange
        /// </summary>
        string LastModifiedBy { get; set; }

        /// <summary>
        ///  Gets or sets the LastModifiedDate to show in the exchange table
        /// </summary>
        string LastModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the Exchange identifier i.e. the title 
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the associated Project Name
        /// </summary>
        string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the project Type 
        /// </summary>
        ProjectType ProjectType { get; set; } 

        /// <summary>
        /// Gets or sets the ID of the Project where the file source is located
        /// </summary>
        string ProjectURN { get; set; }

        /// <summary>
        /// Gets or sets the schema assocciated with the exchange
        /// </summary>
        string SchemaNamespace { get; set; }
    }
}
