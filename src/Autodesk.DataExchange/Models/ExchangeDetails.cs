using System;
using System.Collections.Generic;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Interface;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Details of an exchange: its identifiers, its file in the hosting project and its change history.
    /// </summary>
    public class ExchangeDetails : IExchangeDetails
    {
        /// <summary>
        /// Application attributes of the exchange.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Unique identifier of the collection of the exchange.
        /// </summary>
        public string CollectionID { get; set; }

        /// <summary>
        /// Name of the user who created the exchange.
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Time the exchange was created.
        /// </summary>
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// Display name of the exchange file.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Unique identifier of the exchange.
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// URN of the exchange file.
        /// </summary>
        public string FileUrn { get; set; }

        /// <summary>
        /// URN of the latest version of the exchange file.
        /// </summary>
        public string FileVersionUrn { get; set; }

        /// <summary>
        /// Path of the folder of the exchange file in its project.
        /// </summary>
        public string FolderPath { get; set; }

        /// <summary>
        /// URN of the folder of the exchange file.
        /// </summary>
        public string FolderUrn { get; set; }

        /// <summary>
        /// Unique identifier of the hub of the exchange.
        /// </summary>
        public string HubId { get; set; }

        /// <summary>
        /// Region of the hub of the exchange.
        /// </summary>
        public string HubRegion { get; set; }

        /// <summary>
        /// Name of the user who last modified the exchange.
        /// </summary>
        public string LastModifiedBy { get; set; }

        /// <summary>
        /// Time the exchange was last modified.
        /// </summary>
        public DateTime LastModifiedTime { get; set; }

        /// <summary>
        /// Type of the project of the exchange (ACC or BIM360).
        /// </summary>
        public ProjectType ProjectType { get; set; }

        /// <summary>
        /// Name of the project of the exchange.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// URN of the project of the exchange.
        /// </summary>
        public string ProjectUrn { get; set; }

        /// <summary>
        /// Namespace of the custom parameter schemas of the exchange.
        /// </summary>
        public string SchemaNamespace { get; set; }

        /// <summary>
        /// Contract of the exchange.
        /// </summary>
        public ContractType ContractType { get; set; }
    }
}
