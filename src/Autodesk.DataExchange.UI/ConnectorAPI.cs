using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Represents the user interface API for the Data Exchange connector.
    /// </summary>
    /// <remarks>
    /// This class is deprecated and will be removed in v7.0. 
    /// Use Autodesk.DataExchange.UI.Bridge instead.
    /// </remarks>
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. " +
        "See migration guide: https://docs.example/dx-sdk/developers_guide/overview/")]
    public class ConnectorAPI : IConnectorAPI
    {

        /// <summary>
        /// Represents the wrapper connector user interface API.
        /// </summary>
        private IWrapperConnectorAPI wrapperConnectorUIAPI;
        
        /// <summary>
        /// Represents the application instance used by the connector.
        /// </summary>
        private IApplication application;

        /// <summary>
        /// Represents an event that is raised when the connector is closed.
        /// </summary>
        public event EventHandler ConnectorClosed;

        /// <summary>
        /// Represents an event that is raised when exchanges are loaded.
        /// </summary>
        public event EventHandler<ExchangesLoadedEventArgs> ExchangesLoaded;

        /// <summary>
        /// Retrieves an instance of the specified service type from the application's service provider.
        /// </summary>
        /// <typeparam name="TData">The type of service to retrieve.</typeparam>
        /// <returns>An instance of the specified service type.</returns>
        private TData GetServiceInstance<TData>()
        {
            // Requires the injected IApplication to be the concrete Application type, or this cast
            // throws InvalidCastException. Every SuppressUIArgs member below goes through here, so
            // they all share the one list the service provider returns.
            return ((Application)application).GetServiceInstance<TData>();
        }

        /// <summary>
        /// Creates a new instance of the ConnectorAPI class.
        /// </summary>
        /// <param name="application">The application object that implements the IApplication interface.</param>
        public ConnectorAPI(IApplication application)
        {
            this.application = application;

            // The cast to WrapperConnectorAPI cannot fail because the instance was created on the
            // line before. Both events are subscribed once, on this instance only.
            this.wrapperConnectorUIAPI = new WrapperConnectorAPI(application);
            (this.wrapperConnectorUIAPI as WrapperConnectorAPI).ExchangesLoaded += WrapperConnectorUIAPI_ExchangesLoaded;
            //Bind connector closed event
            this.wrapperConnectorUIAPI.ConnectorClosed += WrapperConnectorUIAPI_ConnectorClosed;
        }

        /// <summary>
        /// Event handler for the ConnectorClosed event of WrapperConnectorUIAPI.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        private void WrapperConnectorUIAPI_ConnectorClosed(object sender, EventArgs e)
        {
           // Re-raised with this object as sender, so subscribers see the ConnectorAPI rather than
           // the wrapper. With no subscribers nothing happens.
           this.ConnectorClosed?.Invoke(this,e);
        }

        /// <summary>
        /// Handles the ExchangesLoaded event of the WrapperConnectorUIAPI.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void WrapperConnectorUIAPI_ExchangesLoaded(object sender, ExchangesLoadedEventArgs e)
        {
            // Forwarded the same way as ConnectorClosed: the sender is replaced and the arguments
            // pass through unchanged.
            this.ExchangesLoaded?.Invoke(this,e);
        }

        /// <summary>
        /// Sets the wrapper connector UI API.
        /// </summary>
        /// <param name="wrapperConnectorAPI">The wrapper connector API.</param>
        internal void SetWrapperConnectorUIAPI(IWrapperConnectorAPI wrapperConnectorAPI)
        {
            // Only calls made after this go to the replacement. The event handlers attached in the
            // constructor stay on the wrapper created there, so events raised by the replacement
            // are not forwarded.
            this.wrapperConnectorUIAPI = wrapperConnectorAPI;
        }

        /// <summary>
        /// Adds the specified SuppressUIArgs to the list.
        /// </summary>
        /// <param name="SuppressUIArgs">The SuppressUIArgs to add.</param>
        public void AddSuppressUIArgs(SuppressUIArgs SuppressUIArgs)
        {
            // There is no duplicate check, so adding the same instance twice leaves two entries.
            this.GetServiceInstance<List<SuppressUIArgs>>().Add(SuppressUIArgs);
        }

        /// <summary>
        /// Removes the specified SuppressUIArgs from the collection.
        /// </summary>
        /// <param name="SuppressUIArgs">The SuppressUIArgs object to remove.</param>
        /// <returns>True if the SuppressUIArgs object was successfully removed, otherwise false.</returns>
        public bool Remove(SuppressUIArgs SuppressUIArgs)
        {
            // Matching is by reference, not Equals. Only this exact instance is found, and an
            // equal but distinct object gives false.
            SuppressUIArgs result = this.GetServiceInstance<List<SuppressUIArgs>>().Where(n => (object)n == (object)SuppressUIArgs).LastOrDefault();
            if (result != null)
            {
                this.GetServiceInstance<List<SuppressUIArgs>>().Remove(result);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Retrieves all the SuppressUIArgs from the instance of type List<SuppressUIArgs>.
        /// </summary>
        /// <returns>An enumerable collection of SuppressUIArgs objects.</returns>
        public IEnumerable<SuppressUIArgs> GetAllSuppressUIArgs()
        {
            // AsEnumerable hands back the live list, not a copy. Later Add or Remove calls show
            // through, and changing the list while a caller enumerates it throws
            // InvalidOperationException.
            return (this.GetServiceInstance<List<SuppressUIArgs>>()).AsEnumerable<SuppressUIArgs>();
        }

        /// <summary>
        /// Retrieves the last suppress UI arguments of type T.
        /// </summary>
        /// <typeparam name="T">The type of the suppress UI arguments.</typeparam>
        /// <returns>The last suppress UI arguments of type T.</returns>
        public T GetSuppressUIArgs<T>()
        {
            // The type must match exactly, so an entry whose type derives from T is not returned.
            // With several matches the most recently added one wins. With none the result is null.
            return (T)(object)(this.GetServiceInstance<List<SuppressUIArgs>>()).Where(n => n.GetType() == typeof(T)).LastOrDefault();
        }

        /// <summary>
        /// Creates a new Exchange asynchronously.
        /// </summary>
        /// <param name="name">The name of the Exchange to create.</param>
        /// <param name="folderId">The ID of the folder where the Exchange will be created.</param>
        /// <param name="projectId">The ID of the project where the Exchange will be created.</param>
        /// <param name="hubId">The ID of the hub where the Exchange will be created.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the ExchangeItem object representing the created Exchange.</returns>
        public Task<ExchangeItem> CreateExchangeAsync(string name, string folderId, string projectId, string hubId)
        {
            // This and the operations below pass straight to the current wrapper, including one
            // set through SetWrapperConnectorUIAPI.
            return this.wrapperConnectorUIAPI.CreateExchangeAsync(name, folderId, projectId, hubId);
        }

        /// <summary>
        /// Updates the exchange asynchronously with the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public Task<ExchangeItem> UpdateExchangeAsync(string name)
        {
            return this.wrapperConnectorUIAPI.UpdateExchangeAsync(name);
        }

        /// <summary>
        /// Asynchronously deletes an exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange to delete.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task DeleteExchangeAsync(string name)
        {
            return this.wrapperConnectorUIAPI.DeleteExchangeAsync(name);
        }

        /// <summary>
        /// Asynchronously loads an exchange based on the specified data exchange identifier.
        /// </summary>
        /// <param name="dataExchangeIdentifier">The data exchange identifier used to load the exchange.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the loaded exchange item.</returns>
        public async Task<ExchangeItem> LoadExchangeAsync(DataExchangeIdentifier dataExchangeIdentifier)
        {
            // The load must finish before the exchange list is read, so that the list includes the
            // exchange just loaded.
            await this.wrapperConnectorUIAPI.LoadExchangeAsync(dataExchangeIdentifier);
            var exchangeItems = await this.GetExchangesAsync();
            // Matched by exchange id only. The result is null if the loaded exchange is not in the
            // list.
            return exchangeItems.FirstOrDefault(n => n.ExchangeID == dataExchangeIdentifier.ExchangeId);
        }

        /// <summary>
        /// Asynchronously loads the latest exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task LoadLatestExchangeAsync(string name)
        {
            return this.wrapperConnectorUIAPI.LoadLatestExchangeAsync(name);
        }

        /// <summary>
        /// Unloads the exchange asynchronously.
        /// </summary>
        /// <param name="name">The name of the exchange to unload.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task UnloadExchangeAsync(string name)
        {
            return this.wrapperConnectorUIAPI.UnloadExchangeAsync(name);
        }

        /// <summary>
        /// Selects the elements asynchronously based on the specified exchange names.
        /// </summary>
        /// <param name="exchangeNames">The list of exchange names.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task SelectElementsAsync(List<string> exchangeNames)
        {
            return this.wrapperConnectorUIAPI.SelectElementsAsync(exchangeNames);
        }

        /// <summary>
        /// Copies the exchange link asynchronously.
        /// </summary>
        /// <param name="name">The name of the exchange.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task CopyExchangeLinkAsync(string name)
        {
            return this.wrapperConnectorUIAPI.CopyExchangeLinkAsync(name);
        }

        /// <summary>
        /// Asynchronously views the specified exchange.
        /// </summary>
        /// <param name="name">The name of the exchange.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task ViewExchangeAsync(string name)
        {
            return this.wrapperConnectorUIAPI.ViewExchangeAsync(name);
        }

        /// <summary>
        /// Retrieves the notifications asynchronously.
        /// </summary>
        /// <returns>A task representing the asynchronous operation. The task result contains a collection of notification information.</returns>
        public Task<IEnumerable<NotificationInfo>> GetNotificationsAsync()
        {
            return this.wrapperConnectorUIAPI.GetNotificationsAsync();
        }

        /// <summary>
        /// Retrieves the exchange item asynchronously based on the provided name.
        /// </summary>
        /// <param name="name">The name of the exchange item.</param>
        /// <returns>The exchange item matching the provided name.</returns>
        public Task<ExchangeItem> GetExchangeItemAsync(string name)
        {
            return this.wrapperConnectorUIAPI.GetExchangeItemAsync(name);
        }

        /// <summary>
        /// Retrieves the list of exchanges asynchronously.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation. The task result contains an enumerable collection of ExchangeItem objects.</returns>
        public Task<IEnumerable<ExchangeItem>> GetExchangesAsync()
        {
            return this.wrapperConnectorUIAPI.GetExchangesAsync();
        }

        /// <summary>
        /// Closes the connector asynchronously.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task CloseConnectorAsync()
        {
            return this.wrapperConnectorUIAPI.CloseConnectorAsync();
        }
    }
}
