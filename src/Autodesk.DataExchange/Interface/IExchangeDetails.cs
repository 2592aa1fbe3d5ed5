/*
 * Describes exchange metadata: identifiers, file and folder locations, hub, project, schema
 * namespace, authorship, timestamps and free-form string attributes.
 */
using System;
using System.Collections.Generic;
using Autodesk.DataExchange.Core.Enums;

namespace Autodesk.DataExchange.Interface
{
    public interface IExchangeDetails
    {
        Dictionary<string, string> Attributes { get; set; }
        string CollectionID { get; set; }
        string CreatedBy { get; set; }
        DateTime CreatedTime { get; set; }
        string DisplayName { get; set; }
        string ExchangeID { get; set; }
        string FileUrn { get; set; }
        string FileVersionUrn { get; set; }
        string FolderPath { get; set; }
        string FolderUrn { get; set; }
        string HubId { get; set; }
        string HubRegion { get; set; }
        string LastModifiedBy { get; set; }
        DateTime LastModifiedTime { get; set; }
        /// <summary>
        /// ProjectType has only a getter, so unlike every other member here, callers cannot assign
        /// it and an implementation supplies its value.
        /// </summary>
        ProjectType ProjectType { get; }
        string ProjectUrn { get; set; }
        string SchemaNamespace { get; set; }
    }
}
