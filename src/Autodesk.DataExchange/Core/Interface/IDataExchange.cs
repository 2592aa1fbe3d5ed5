/*
 * Describes the settable record of one exchange: its identity, its place in a hub, project and
 * folder, its authorship and timestamps, and its state flags, plus a method that returns the
 * exchange model version.
 */
using Autodesk.DataExchange.Core.Enums;
using System;
using System.Collections.Generic;
namespace Autodesk.DataExchange.Core.Interface
{
    public interface IDataExchange
    {
        Dictionary<string, string> Attributes { get; set; }
        string CreatedBy { get; set; }
        DateTime CreateTime { get; set; }
        string ExchangeDescription { get; set; }
        string ExchangeID { get; set; }
        string ExchangeThumbnail { get; set; }
        string ExchangeTitle { get; set; }
        /// <summary>
        /// Guid is a value type, so an unset ExternalGuid is Guid.Empty, not null.
        /// </summary>
        Guid ExternalGuid { get; set; }
        string FileURN { get; set; }
        string FileVersionId { get; set; }
        string FolderPath { get; set; }
        string FolderURN { get; set; }
        string HubId { get; set; }
        string HubRegion { get; set; }
        bool IsExchangeFromRead { get; set; }
        bool IsUpdateAvailable { get; set; }
        bool IsValid { get; set; }
        string ProjectName { get; set; }
        /// <summary>
        /// Not nullable here, unlike on IExchangeInput, so an unset value reads as ACC, the enum's
        /// first member.
        /// </summary>
        ProjectType ProjectType { get; set; }
        string ProjectURN { get; set; }
        string SchemaNamespace { get; set; }
        DateTime Updated { get; set; }
        string UpdatedBy { get; set; }
        string CollectionID { get; set; }

        /// <summary>
        /// Gets the version of the Exchange model.
        /// </summary>
        int GetExchangeVersion();
    }
}
