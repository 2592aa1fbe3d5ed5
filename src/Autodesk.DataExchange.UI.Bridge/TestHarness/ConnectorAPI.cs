using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.EventArgs;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Utilities;

namespace Autodesk.DataExchange.UI.TestHarness
{
    using Core = Autodesk.DataExchange.Core;

    /// <summary>
    /// Represents an implementation of the Connector API interface.
    /// </summary>
    public class ConnectorAPI : IConnectorAPI
    {

        /// <summary>
        /// Not readonly, because SetWrapperConnectorUIAPI can replace it after construction.
        /// </summary>
        private IWrapperConnectorAPI wrapperConnectorUIAPI;

        /// <summary>
        /// Event triggered when the hosting control is closed.
        /// </summary>
        public event EventHandler? ConnectorClosed;

        /// <summary>
        /// Event triggered when exchanges are loaded.
        /// </summary>
        public event EventHandler<ExchangesLoadedEventArgs>? ExchangesLoaded;

        /// <summary>
        /// Entries keep insertion order and duplicates are allowed. GetSuppressUIArgs returns the
        /// last one added of a type, so later entries take precedence.
        /// </summary>
        private readonly List<SuppressUIArgs> suppressUIArgsList = new();

        private readonly IInteropBridge bridge;

        /// <summary>
        /// Creates the API over an initialized bridge: its requests go in-process through the bridge's transport server.
        /// </summary>
        public ConnectorAPI(IInteropBridge bridge) : this(bridge, null) { }

        /// <summary>
        /// This overload lets another wrapper be injected. With null, a WrapperConnectorAPI is
        /// built over the same bridge.
        /// </summary>
        internal ConnectorAPI(IInteropBridge bridge, IWrapperConnectorAPI? wrapperConnectorAPI = null)
        {
            this.bridge = bridge;

            wrapperConnectorUIAPI = wrapperConnectorAPI ?? new WrapperConnectorAPI(bridge);
            wrapperConnectorUIAPI.ConnectorClosed += WrapperConnectorUIAPI_ConnectorClosed;
            // ExchangesLoaded is declared only on the concrete wrapper, so an injected wrapper of
            // another type never raises it through this class.
            if (wrapperConnectorUIAPI is WrapperConnectorAPI wrapperConnectorAPIObj)
            {
                wrapperConnectorAPIObj.ExchangesLoaded += WrapperConnectorUIAPI_ExchangesLoaded;
            }
        }
        private void WrapperConnectorUIAPI_ConnectorClosed(object? sender, System.EventArgs e)
        {
            // Re-raised with this instance as sender, so subscribers see the ConnectorAPI rather
            // than the wrapper.
            ConnectorClosed?.Invoke(this, e);
        }
        private void WrapperConnectorUIAPI_ExchangesLoaded(object? sender, ExchangesLoadedEventArgs e)
        {
            ExchangesLoaded?.Invoke(this, e);
        }
        /// <summary>
        /// Replaces only the target of the forwarding methods. The ConnectorClosed and
        /// ExchangesLoaded handlers stay attached to the wrapper chosen in the constructor.
        /// </summary>
        internal void SetWrapperConnectorUIAPI(IWrapperConnectorAPI wrapperConnectorAPI)
        {
            this.wrapperConnectorUIAPI = wrapperConnectorAPI;
        }

        /// <summary>
        /// Adds suppress arguments to the list.
        /// </summary>
        /// <param name="SuppressUIArgs">The suppress UI arguments to be added.</param>
        public void AddSuppressUIArgs(SuppressUIArgs SuppressUIArgs)
        {
            suppressUIArgsList.Add(SuppressUIArgs);
        }

        /// <summary>
        /// Removes the specified <see cref="SuppressUIArgs"/> from the collection.
        /// </summary>
        /// <param name="SuppressUIArgs">The <see cref="SuppressUIArgs"/> to be removed.</param>
        /// <returns>true if the <see cref="SuppressUIArgs"/> is successfully removed; otherwise, false.</returns>
        public bool Remove(SuppressUIArgs SuppressUIArgs)
        {
            // Uses the element's equality and removes only the first matching entry.
            return suppressUIArgsList.Remove(SuppressUIArgs);
        }

        /// <summary>
        /// Returns an enumerable collection of SuppressUIArgs objects.
        /// </summary>
        /// <returns>An enumerable collection of SuppressUIArgs objects.</returns>
        public IEnumerable<SuppressUIArgs> GetAllSuppressUIArgs()
        {
            // Returns the list itself behind an IEnumerable view. Adding or removing entries while
            // a caller enumerates it throws.
            return suppressUIArgsList.AsEnumerable();
        }

        /// <summary>
        /// Retrieves the last instance of the specified type from the suppressUIArgsList.
        /// </summary>
        /// <typeparam name="T">The type of the SuppressUIArgs to retrieve.</typeparam>
        /// <returns>The last instance of the specified type, or null if not found.</returns>
        public T? GetSuppressUIArgs<T>()
        {
            // Matches by runtime type, so subclasses of T match too. Returns default when no entry
            // of that type exists.
            return suppressUIArgsList.OfType<T>().LastOrDefault();
        }

        /// <summary>
        /// Creates a new Exchange.
        /// </summary>
        /// <param name="name">The name of the Exchange.</param>
        /// <param name="folderId">The folder ID where the Exchange will be created.</param>
        /// <param name="projectId">The project ID associated with the Exchange.</param>
        /// <param name="hubId">The hub ID associated with the Exchange.</param>
        /// <returns>The created Exchange item.</returns>
        public Task<Core.ExchangeItem> CreateExchangeAsync(string name, string folderId, string projectId, string hubId)
        {
            return wrapperConnectorUIAPI.CreateExchangeAsync(name, folderId, projectId, hubId);
        }

        /// <summary>
        /// Updates the exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange to update.</param>
        /// <returns>The updated exchange item.</returns>
        public Task<Core.ExchangeItem?> UpdateExchangeAsync(string name)
        {
            return wrapperConnectorUIAPI.UpdateExchangeAsync(name);
        }

        /// <summary>
        /// Deletes an exchange asynchronously.
        /// </summary>
        /// <param name="name">The name of the Exchange Item to be deleted.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task DeleteExchangeAsync(string name)
        {
            return wrapperConnectorUIAPI.DeleteExchangeAsync(name);
        }

        /// <summary>
        /// Loads an exchange with the specified identifier.
        /// </summary>
        /// <param name="identifier">The identifier of the exchange.</param>
        /// <returns>The loaded exchange item.</returns>
        public async Task<Core.ExchangeItem?> LoadExchangeAsync(DataExchangeIdentifier identifier)
        {
            // Loads first, then re-reads the whole exchange list to build the returned item.
            // Returns null if the loaded id is not in that list.
            await wrapperConnectorUIAPI.LoadExchangeAsync(identifier);
            var list = await GetExchangesAsync();
            return list?.FirstOrDefault(n => n.ExchangeID == identifier.ExchangeId);
        }

        /// <summary>
        /// Loads the latest exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange.</param>
        public Task LoadLatestExchangeAsync(string name)
        {
            return wrapperConnectorUIAPI.LoadLatestExchangeAsync(name);
        }

        /// <summary>
        /// Unloads an exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange.</param>
        public Task UnloadExchangeAsync(string name)
        {
            return wrapperConnectorUIAPI.UnloadExchangeAsync(name);
        }

        /// <summary>
        /// Performs the selection of elements based on the specified exchange names.
        /// </summary>
        /// <param name="exchangeNames">The list of exchange names.</param>
        public Task SelectElementsAsync(List<string> exchangeNames)
        {
            return wrapperConnectorUIAPI.SelectElementsAsync(exchangeNames);
        }

        /// <summary>
        /// Copies the exchange link asynchronously.
        /// </summary>
        /// <param name="name">The name of the <see cref="Core.ExchangeItem"/>.</param>
        public Task CopyExchangeLinkAsync(string name)
        {
            return wrapperConnectorUIAPI.CopyExchangeLinkAsync(name);
        }

        /// <summary>
        /// Asynchronously views the exchange with the specified name.
        /// </summary>
        /// <param name="name">The name of the Exchange item to view.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task ViewExchangeAsync(string name)
        {
            return wrapperConnectorUIAPI.ViewExchangeAsync(name);
        }

        /// <summary>
        /// Retrieves the notifications asynchronously.
        /// </summary>
        /// <returns>An enumerable collection of NotificationInfo objects representing the notifications.</returns>
        public Task<IEnumerable<NotificationInfo>?> GetNotificationsAsync()
        {
            // The default wrapper returns an empty sequence.
            return wrapperConnectorUIAPI.GetNotificationsAsync();
        }

        /// <summary>
        /// Retrieves the exchange item asynchronously based on the specified name.
        /// </summary>
        /// <param name="name">The name of the exchange item.</param>
        /// <returns>The exchange item with the specified name, or null if not found.</returns>
        public Task<Core.ExchangeItem?> GetExchangeItemAsync(string name)
        {
            return wrapperConnectorUIAPI.GetExchangeItemAsync(name);
        }

        /// <summary>
        /// Retrieves a collection of exchange items asynchronously.
        /// </summary>
        /// <returns>An enumerable collection of exchange items.</returns>
        public Task<IEnumerable<Core.ExchangeItem>?> GetExchangesAsync()
        {
            return wrapperConnectorUIAPI.GetExchangesAsync();
        }

        /// <summary>
        /// Closes the connector asynchronously.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        public Task CloseConnectorAsync()
        {
            return wrapperConnectorUIAPI.CloseConnectorAsync();
        }
    }
}
