using System.Collections.Generic;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;

namespace Autodesk.DataExchange.Models
{
    /// <summary>
    /// Details of an exchange to create.
    /// </summary>
    public abstract class ExchangeCreateRequestBase
    {
        /// <summary>
        /// Unique identifier of the hub of the project.
        /// </summary>
        public string HubId { get; set; }

        /// <summary>
        /// Unique identifier of the project.
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Type of the project (ACC or BIM360).
        /// </summary>
        public ProjectType ProjectType { get; set; } = ProjectType.ACC;

        /// <summary>
        /// Optional, region of the hub.
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        /// Description of the exchange.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Application attributes to set on the exchange.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Hosting provider that stores the exchange file.
        /// </summary>
        public IHostingProvider Host { get; set; }

        /// <summary>
        /// Contract of the exchange.
        /// </summary>
        public IContractProvider Contract { get; set; } = new ContractProvider.ContractProvider();

        /// <summary>
        /// Source of the exchange.
        /// </summary>
        public ISourceProvider SourceProvider { get; set; } = new SourceProvider.SourceProvider();

        /// <summary>
        /// Arguments for <see cref="IHostingProvider.GetObject"/> that describe the exchange file.
        /// </summary>
        public abstract object[] GetHostParameters();
    }
}
