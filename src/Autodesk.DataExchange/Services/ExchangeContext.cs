using System;
using Autodesk.DataExchange.Core.Models;

namespace Autodesk.DataExchange.Services
{
    /// <summary>
    /// Represents the context of an exchange, including identifiers and metadata.
    /// </summary>
    internal class ExchangeContext
    {
        /// <summary>
        /// Gets the unique identifier for the exchange.
        /// </summary>
        private DataExchangeIdentifier exchangeIdentifier;

        /// <summary>
        /// Gets the path to the workspace geometry associated with the exchange.
        /// </summary>
        private string workspaceGeometryPath;

        /// <summary>
        /// Null until SetDataExchangeIdentifier is called.
        /// </summary>
        public DataExchangeIdentifier ExchangeIdentifier => exchangeIdentifier;

        public string WorkspaceGeometryPath => workspaceGeometryPath;

        /// <summary>
        /// Gets a value indicating whether the exchange context is initialized.
        /// </summary>
        public bool IsInitialized => exchangeIdentifier != null && !string.IsNullOrEmpty(workspaceGeometryPath);

        /// <summary>
        /// The setters may be called again and simply replace the earlier value.
        /// </summary>
        public void SetDataExchangeIdentifier(DataExchangeIdentifier exchangeIdentifier)
        {
            this.exchangeIdentifier = exchangeIdentifier ?? throw new ArgumentNullException(nameof(exchangeIdentifier));
        }

        public void SetWorkspaceGeometryPath(string workspaceGeometryPath)
        {
            // An empty path is accepted here but keeps IsInitialized false, which requires a
            // non-empty path.
            this.workspaceGeometryPath = workspaceGeometryPath ?? throw new ArgumentNullException(nameof(workspaceGeometryPath));
        }
    }
}
