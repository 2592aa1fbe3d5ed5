using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// IConnector provides an interface for connector library. In this library <see cref="IExchange"/>.
    /// </summary>
    internal interface IWrapperConnectorAPI
    {
        #region Events
        /// <summary>
        /// Internal counterpart of IConnectorAPI; it declares only ConnectorClosed, with no
        /// ExchangesLoaded event or SuppressUIArgs members.
        /// </summary>
        event EventHandler ConnectorClosed;
        #endregion

        #region Methods
        /// <summary>
        /// Creates exchange from given source forge type and input data object for the represented by the sourceType.
        /// </summary>
        /// <param name="name">The user-provided name for this exchange</param>
        /// <param name="folderId">The BIM 360/ACC folder unique ID.</param>
        /// <param name="projectId">The BIM 360/ACC Project unique ID</param>
        /// <param name="hubId">The BIM 360/ACC Hub unique ID</param>
        /// <returns> Exchange Item if the file is uploaded and the exchange is created, else return null </returns>
        Task<ExchangeItem> CreateExchangeAsync(string name, string folderId, string projectId, string hubId); 
        Task<ExchangeItem> UpdateExchangeAsync(string name);
        Task DeleteExchangeAsync(string name);
        /// <summary>
        /// Unlike IConnectorAPI.LoadExchangeAsync, returns a plain Task, so callers get no loaded
        /// ExchangeItem back.
        /// </summary>
        Task LoadExchangeAsync(DataExchangeIdentifier dataExchangeIdentifier);
        Task LoadLatestExchangeAsync(string name);
        Task UnloadExchangeAsync(string name);
        /// <summary>
        /// Takes exchange names, matching IConnectorAPI rather than IExchange.
        /// </summary>
        Task SelectElementsAsync(List<string> exchangeNames);
        Task CopyExchangeLinkAsync(string name);
        Task ViewExchangeAsync(string name);
        Task<IEnumerable<NotificationInfo>> GetNotificationsAsync();
        Task<ExchangeItem> GetExchangeItemAsync(string name);
        Task<IEnumerable<ExchangeItem>> GetExchangesAsync();
        Task CloseConnectorAsync();

        #endregion
    }
}
