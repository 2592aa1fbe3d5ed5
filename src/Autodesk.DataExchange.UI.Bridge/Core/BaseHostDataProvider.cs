using System.Collections.Generic;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI.Core
{
    /// <summary>
    /// Provides a default implementation of the IHostDataProvider interface.
    /// </summary>
    public class BaseHostDataProvider : Interfaces.IHostDataProvider
    {
        /// <summary>
        /// Gets the name of the exchange.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation, containing the name of the exchange.</returns>
        public Task<string> GetExchangeNameAsync()
        {
            // Returns the same fixed text on every call, whatever exchange is active.
            return Task.FromResult("Exchange Name");
        }

        /// <summary>
        /// Handles the event when the exchange selection changes.
        /// </summary>
        /// <param name="exchangeIds">The IDs of the exchanges selected.</param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        public Task ExchangeSelectionChangedEventAsync(IEnumerable<string> exchangeIds)
        {
            // Ignores the ids, so null or empty sequences are accepted, and completes immediately.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Gets the latest connector version information.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation, containing the connector version information if an update is available, otherwise null.</returns>
        public Task<ConnectorVersionInfo> GetLatestConnectorVersionAsync()
        {
            // A null result means no update is available, so callers must handle null.
            return Task.FromResult<ConnectorVersionInfo>(null);
        }
    }
}
