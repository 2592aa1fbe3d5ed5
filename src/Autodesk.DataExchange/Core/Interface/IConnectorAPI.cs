using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Core.Interface
{
    /// <summary>
    /// IConnectorAPI provides an extended interface for connector library. In this library inherits the <see cref="IExchange"/>.
    /// </summary>
    public interface IConnectorAPI
    {
        #region Events
        /// <summary>
        /// Plain EventArgs; subscribers learn only that the connector closed.
        /// </summary>
        event EventHandler ConnectorClosed;
        /// <summary>
        /// Delivers the loaded exchange items through ExchangesLoadedEventArgs.Exchanges.
        /// </summary>
        event EventHandler<ExchangesLoadedEventArgs> ExchangesLoaded;
        #endregion

        #region Methods
        /// <summary>
        /// Adds suppress UI Wrapper Class Object in internal List
        /// </summary>
        void AddSuppressUIArgs(SuppressUIArgs suppressUIArgs);

        /// <summary>
        /// Removes the suppress UI Wrapper Class Object in internal List
        /// </summary>
        bool Remove(SuppressUIArgs suppressUIArgs);
        /// <summary>
        /// GetAllSuppressUIArgs Object in internal List
        /// </summary>
        /// <returns>IEnumerable<SuppressUIArgs></returns>
        IEnumerable<SuppressUIArgs> GetAllSuppressUIArgs();

        /// <summary>
        /// Gets Suppress UI Argument in internal List
        /// </summary>
        T GetSuppressUIArgs<T>();
        /// <summary>
        /// Creates exchange from given source forge type and input data object for the represented by the sourceType.
        /// </summary>
        /// <param name="name">The user-provided name for this exchange</param>
        /// <param name="folderId">The BIM 360/ACC folder unique ID.</param>
        /// <param name="projectId">The BIM 360/ACC Project unique ID</param>
        /// <param name="hubId">The BIM 360/ACC Hub unique ID</param>
        /// <returns>Exchange Item if the file is uploaded and the exchange is created, else return null</returns>
        Task<ExchangeItem> CreateExchangeAsync(string name, string folderId, string projectId, string hubId);
        /// <summary>
        /// These operations address an exchange by a name string rather than by ID.
        /// </summary>
        Task<ExchangeItem> UpdateExchangeAsync(string name);
        Task DeleteExchangeAsync(string name);
        /// <summary>
        /// Unlike the name-based calls, loading needs a full DataExchangeIdentifier and returns the
        /// loaded item.
        /// </summary>
        Task<ExchangeItem> LoadExchangeAsync(DataExchangeIdentifier dataExchangeIdentifier);
        Task LoadLatestExchangeAsync(string name);
        Task UnloadExchangeAsync(string name);
        /// <summary>
        /// Takes exchange names, whereas IExchange.SelectElementsAsync takes exchange IDs; do not
        /// pass one for the other.
        /// </summary>
        Task SelectElementsAsync(List<string> exchangeNames);
        Task CopyExchangeLinkAsync(string name);
        Task ViewExchangeAsync(string name);
        Task<IEnumerable<NotificationInfo>> GetNotificationsAsync();
        Task<ExchangeItem> GetExchangeItemAsync(string name);
        Task<IEnumerable<ExchangeItem>> GetExchangesAsync();
        /// <summary>
        /// Closing is asynchronous; await it before treating the connector as closed.
        /// </summary>
        Task CloseConnectorAsync();

        #endregion
    }
}
