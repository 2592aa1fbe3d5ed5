using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Inventor;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace InventorConnector.Common
{
    /// <summary>
    /// Represents the data provider for Inventor in the InventorConnector.Common namespace.
    /// </summary>
    /// <remarks>
    /// The InventorDataProvider class is responsible for providing data related to Inventor documents.
    /// It serves as an intermediary between the application and the Inventor document model.
    /// </remarks>
    internal class InventorDataProvider : IHostDataProvider
    {
        private Document document;

        internal InventorDataProvider(Document document)
        {
            this.document = document;
        }

        /// <summary>
        /// The setter lets the provider follow another document without being recreated.
        /// </summary>
        internal Document CurrentDocument { get => document; set => document = value; }

        public Task<ConnectorVersionInfo> GetLatestConnectorVersionAsync()
        {
            // The result is always null, so no connector version information is ever reported.
            return Task.FromResult<ConnectorVersionInfo>(null);
        }

        public Task ExchangeSelectionChangedEventAsync(IEnumerable<string> exchangeIds)
        {
            return Task.CompletedTask;
        }

        public Task<string> GetExchangeNameAsync()
        {
            // Every exchange gets this fixed name; nothing is read from the current document.
            return Task.FromResult("Untitled exchange");
        }

        public Task<bool> CancelOperationAsync()
        {
            // Always reports success at once; this class tracks no running operation.
            return Task.FromResult(true);
        }
    }
}
