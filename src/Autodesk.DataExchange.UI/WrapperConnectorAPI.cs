using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Interfaces;
using Autodesk.DataExchange.UI.ViewModels;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.UI
{
    /// <summary>
    /// Carries out the Connector API calls on the view models of the Data Exchange side panel.
    /// </summary>
    internal class WrapperConnectorAPI : IWrapperConnectorAPI
    {
        /// <summary>
        /// Represents the application whose side panel the calls act on.
        /// </summary>
        private readonly IApplication application;

        /// <summary>
        /// Represents the view model of the exchange list.
        /// </summary>
        private readonly MainViewModel mainViewModel;

        /// <summary>
        /// Represents an event that is raised when the side panel is closed.
        /// </summary>
        public event EventHandler ConnectorClosed;

        /// <summary>
        /// Represents an event that is raised when the exchange list is loaded.
        /// </summary>
        internal event EventHandler<ExchangesLoadedEventArgs> ExchangesLoaded;

        /// <summary>
        /// Creates a new instance of the WrapperConnectorAPI class.
        /// </summary>
        /// <param name="application">The application object that implements the IApplication interface.</param>
        public WrapperConnectorAPI(IApplication application)
        {
            this.application = application;
            // Both casts require the concrete Application and MainViewModel types; any other
            // implementation throws InvalidCastException.
            this.mainViewModel = (MainViewModel)((Application)application).GetServiceInstance<IMainViewModel>();
            this.mainViewModel.ExchangesLoaded += MainViewModel_ExchangesLoaded;
            // Forwards the window's Closed event with this wrapper as the sender.
            this.application.WindowHandle.Closed += (sender, e) => this.ConnectorClosed?.Invoke(this, e);
        }

        private void MainViewModel_ExchangesLoaded(object sender, EventArgs e)
        {
            // Each load raises the event with a new snapshot of the list.
            this.ExchangesLoaded?.Invoke(this, new ExchangesLoadedEventArgs { Exchanges = this.GetItems() });
        }

        public async Task<ExchangeItem> CreateExchangeAsync(string name, string folderId, string projectId, string hubId)
        {
            var folderInfo = new FolderInfo { FolderId = folderId, ProjectId = projectId, HubId = hubId };
            await this.mainViewModel.CreateExchangeAsync(name, folderInfo);
            // Returns the last list entry with the given name, or null if none matches.
            return this.GetItems().LastOrDefault(n => n.Name == name);
        }

        public async Task<ExchangeItem> UpdateExchangeAsync(string name)
        {
            var item = this.GetListItem(name);
            await this.mainViewModel.UpdateExchange(item, false);
            return item.ExchangeItem;
        }

        public Task DeleteExchangeAsync(string name)
        {
            this.mainViewModel.DeleteExchange(this.GetListItem(name));
            return Task.CompletedTask;
        }

        public Task LoadExchangeAsync(DataExchangeIdentifier dataExchangeIdentifier)
        {
            return this.mainViewModel.LoadExchangeAsync(dataExchangeIdentifier);
        }

        public Task LoadLatestExchangeAsync(string name)
        {
            // Passes no cancellation token, so this load cannot be cancelled.
            return this.mainViewModel.GetLatestExchangeDetailsAsync(this.GetListItem(name), CancellationToken.None, isLoadLatest: true);
        }

        public Task UnloadExchangeAsync(string name)
        {
            return this.mainViewModel.UnloadExchangeAsync(this.GetListItem(name).ExchangeID);
        }

        public Task SelectElementsAsync(List<string> exchangeNames)
        {
            // Names that match no item are ignored; if several items share a name, all of them are
            // selected.
            var exchangeIds = this.mainViewModel.Items.Where(n => exchangeNames.Contains(n.Name)).Select(n => n.ExchangeID).ToList();
            return ((Application)this.application).GetServiceInstance<IExchange>().SelectElementsAsync(exchangeIds);
        }

        public Task CopyExchangeLinkAsync(string name)
        {
            this.mainViewModel.CopyExchangeLink(this.GetListItem(name));
            return Task.CompletedTask;
        }

        public Task ViewExchangeAsync(string name)
        {
            this.mainViewModel.ViewExchange(this.GetListItem(name));
            return Task.CompletedTask;
        }

        public Task<IEnumerable<NotificationInfo>> GetNotificationsAsync()
        {
            // Maps the saved tuples in order: Item1 is the time, Item2 the type, Item3 the message
            // and Item4 the link.
            IEnumerable<NotificationInfo> notifications = MainViewBaseViewModel.GetSavedNotifications()
                .Select(n => new NotificationInfo { DateTime = n.Item1, NotificationType = n.Item2, Message = n.Item3, Link = n.Item4 })
                .ToList();
            return Task.FromResult(notifications);
        }

        public Task<ExchangeItem> GetExchangeItemAsync(string name)
        {
            // Returns null when the name is not found, whereas the methods that use GetListItem
            // throw.
            return Task.FromResult(this.GetItems().FirstOrDefault(n => n.Name == name));
        }

        public Task<IEnumerable<ExchangeItem>> GetExchangesAsync()
        {
            return Task.FromResult(this.GetItems());
        }

        public Task CloseConnectorAsync()
        {
            this.application.Close();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Gets the exchanges of the exchange list.
        /// </summary>
        private IEnumerable<ExchangeItem> GetItems()
        {
            // ToList takes a snapshot, so later changes to Items do not affect the returned
            // sequence.
            return this.mainViewModel.Items.Select(n => n.ExchangeItem).ToList();
        }

        /// <summary>
        /// Gets the exchange list item of the given name.
        /// </summary>
        private IExchangeListItemViewModel GetListItem(string name)
        {
            // Takes the first item whose name matches exactly and case-sensitively; throws a
            // general Exception if none matches.
            return this.mainViewModel.Items.FirstOrDefault(n => n.Name == name) ?? throw new Exception("Exchange not found");
        }
    }
}
