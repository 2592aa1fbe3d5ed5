using System.Threading.Tasks;
using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.Core.Interfaces
{

    /// <summary>
    /// Interface used to query host specific data in order to show it to user as a read-only message on selection change
    /// </summary>
    public interface IHostDataProvider
    {
        /// <summary>
        /// Called to obtain exchange names
        /// </summary>
        /// <returns>Returns a combined string of selected exchange names</returns>
        Task<string> GetExchangeNameAsync();

        /// <summary>
        /// Handles when exchange selection changes in connector UI
        /// </summary>
        /// <param name="exchangeIds">Ids of the selected exchanges as string values</param>
        Task ExchangeSelectionChangedEventAsync(IEnumerable<string> exchangeIds);

        /// <summary>
        /// Get latest version of the connector from host.
        /// </summary>
        /// <returns>Returns latest connector version details.</returns>
        Task<ConnectorVersionInfo> GetLatestConnectorVersionAsync();
    }
}
