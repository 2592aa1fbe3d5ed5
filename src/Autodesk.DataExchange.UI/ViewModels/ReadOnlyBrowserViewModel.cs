/*
 * Builds list-item view models for exchanges in the read-only browser and handles the actions
 * raised from those items. The exchange and exchange reader are resolved from the registry
 * container once, in the constructor, and shared by every method.
 * GetExchangeListItemViewModelAsync fetches an exchange through the reader, copies its fields into
 * an item view model and subscribes this class's handlers to the item's triggers. From then on,
 * viewing opens a browser URL, copying goes through the exchange service, and refreshing pulls the
 * latest data through the reader. GetExchangeDetails only raises LoadExchangeTrigger, while
 * GetExchangeDetailsDirectly builds the item itself and then refreshes it.
 */
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.ViewModels.Helpers;
using Autodesk.DataExchange.UI.ViewModels.Interface;
using Autodesk.DataExchange.UI.ViewModels.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using DataExchange = Autodesk.DataExchange.Core.Models.DataExchange;

namespace Autodesk.DataExchange.UI.ViewModels
{
    /// <summary>
    /// this class is response for any interaction of read only browser window
    /// </summary>
    class ReadOnlyBrowserViewModel : BaseViewModel, IReadOnlyBrowserViewModel
    {
        #region DataMembers
        /// <summary>
        /// Exchange interface instance
        /// </summary>
        private readonly IExchange exchange;

        /// <summary>
        /// exchange reader instance
        /// </summary>
        private readonly IExchangeReader exchangeReader;

        /// <summary>
        /// load exchange action event
        /// </summary>
        public event Delegates.SyncArgsLoadEventHandler LoadExchangeTrigger;
        #endregion

        #region Property
        /// <summary>
        /// Getter property for the ApplicationRegistry
        /// </summary>
        public ApplicationRegistry ApplicationRegistry { get;  }
        #endregion

        #region PublicMethods
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="applicationRegistry">applicationRegistry</param>
        public ReadOnlyBrowserViewModel(ApplicationRegistry applicationRegistry)
        {
            this.ApplicationRegistry = applicationRegistry;
            // GetRequiredService throws if either service is not registered, so a missing
            // registration fails construction rather than a later call.
            exchange = this.ApplicationRegistry.container.GetRequiredService<IExchange>();
            exchangeReader = this.ApplicationRegistry.container.GetRequiredService<IExchangeReader>();
        }

        public string GetOAuth2Token()
        {
            return string.Empty;
        }

        /// <summary>
        /// To create exchange list item viewmodel object with details.
        /// </summary>
        /// <param name="exchangeIdentifier">exchange identifier</param>
        /// <returns>IExchangeItemViewModel object</returns>
        async Task<IExchangeListItemViewModel> GetExchangeListItemViewModelAsync(DataExchangeIdentifier exchangeIdentifier)
        {
            // A null result means no exchange was found for the identifier; the method then
            // returns null, and callers such as GetExchangeDetailsDirectly stop there.
            var exchangeItem = await this.exchangeReader.GetExchangeAsync(exchangeIdentifier);

            if (exchangeItem != null)
            {
                IExchangeListItemViewModel exchangeListItemViewModel = this.ApplicationRegistry.container
                                                    .GetRequiredService<IExchangeListItemViewModel>();

                exchangeListItemViewModel.ContainerID = exchangeItem.CollectionID;
                exchangeListItemViewModel.ExchangeID = exchangeItem.ExchangeID;
                exchangeListItemViewModel.Description = exchangeItem.ExchangeDescription;
                exchangeListItemViewModel.FileURN = exchangeItem.FileURN;
                exchangeListItemViewModel.ProjectURN = exchangeItem.ProjectURN;
                exchangeListItemViewModel.Name = exchangeItem.ExchangeTitle;
                // Uses a 12-hour clock with an AM/PM designator; month and designator text follow
                // the current culture.
                exchangeListItemViewModel.CreatedDateTime = exchangeItem.CreateTime.ToString("MMM dd yyyy hh:mm tt");
                exchangeListItemViewModel.FileVersion = exchangeItem.FileVersionId;
                exchangeListItemViewModel.IsUpdateAvailable = exchangeItem.IsUpdateAvailable;
                // Each item routes its view, copy, refresh, selection-count and clear actions back
                // to this view model, so these handlers are shared by all items it builds.
                exchangeListItemViewModel.ViewExchangeActionTrigger += ViewExchange;
                exchangeListItemViewModel.CopyExchangeActionTrigger += CopyExchangeLink;
                exchangeListItemViewModel.GetLatestExchangeDetailsTrigger += GetLatestExchangeDetails;
                exchangeListItemViewModel.GetSelectedItemCount += ItemsSelected;
                exchangeListItemViewModel.ClearSelection += ClearSelection;

                // Only valid exchanges get folder, author, last-update fields and IsUpdateEnabled
                // = true; otherwise those keep whatever the resolved view model starts with. Name,
                // CreatedDateTime and FileVersion are assigned again here with the same values as
                // above.
                if (exchangeItem.IsValid)
                {
                    string timeString = GetTimeString(exchangeItem.Updated);
                    exchangeListItemViewModel.Name = exchangeItem.ExchangeTitle;
                    exchangeListItemViewModel.LastModifiedDate = $"Last Updated : {timeString}";
                    exchangeListItemViewModel.LastModified = exchangeItem.Updated;
                    exchangeListItemViewModel.FolderURN = exchangeItem.FolderURN;
                    exchangeListItemViewModel.FolderTitle = GetFolderNameFromFolderPath(exchangeItem.FolderPath);
                    exchangeListItemViewModel.IsUpdateEnabled = true;
                    exchangeListItemViewModel.CreatedDateTime = exchangeItem.CreateTime.ToString("MMM dd yyyy hh:mm tt");
                    exchangeListItemViewModel.FileVersion = exchangeItem.FileVersionId;
                    exchangeListItemViewModel.CreatedBy = exchangeItem.CreatedBy;
                    exchangeListItemViewModel.LastModifiedBy = exchangeItem.UpdatedBy;
                }
                return exchangeListItemViewModel;
            }
            return null;
        }

        /// <summary>
        /// To get Folder Name From Folder Path.
        /// </summary>
        /// <param name="folderPath">folder path</param>
        private string GetFolderNameFromFolderPath(string folderPath)
        {
            if (folderPath == null)
            {
                return string.Empty;
            }
            // Returns the last '/'-separated segment, e.g. "Project/Designs/Level1" gives
            // "Level1"; a trailing slash yields an empty segment.
            return folderPath.Split('/').LastOrDefault();
        }

        /// <summary>
        /// To View Exchange
        /// </summary>
        /// <param name="item">IExchangeItemViewModel</param>
        public void ViewExchange(IExchangeListItemViewModel item)
        {
            // The host depends on the item's project type and hub region. The project URN has its
            // "b." text removed, e.g. "b.abc" becomes "abc", before it is joined with the folder
            // and file URNs as query values.
            string webUrl = Constants.ResolveWebHost(item.ProjectType, item.HubRegion);
            var itemURL = webUrl + "/docs/files/projects/" + item.ProjectURN.Replace("b.", string.Empty) + "?folderUrn=" + item.FolderURN + "&entityId=" + item.FileURN;
            // UseShellExecute hands the URL to the shell so it opens in the default browser.
            Process.Start(new ProcessStartInfo(itemURL) { UseShellExecute = true });
        }

        /// <summary>
        /// To Copy Exchange link
        /// </summary>
        /// <param name="item">IExchangeItemViewModel</param>
        public void CopyExchangeLink(IExchangeListItemViewModel item)
        {
            // The returned task is not awaited, so the handler returns before the copy finishes
            // and its outcome is not observed here.
            exchange.CopyExchangeLinkAsync(item.ExchangeItem);
        }

        /// <summary>
        /// Gets the number of selected exchange.
        /// </summary>
        /// <param name="fromWriteCount">Exchanges can read write using this connector.</param>
        /// <param name="fromReadCount">Exchanges can read only using this connector.</param>
        public int ItemsSelected(out int fromWriteCount, out int fromReadCount)
        {
            // Fixed counts: one selected item, counted as read-only, none writable, whatever the
            // actual selection.
            fromWriteCount = 0;
            fromReadCount = 1;
            return 1;
        }

        /// <summary>
        /// Clear selection
        /// </summary>
        public void ClearSelection() { return; }

        /// <summary>
        /// To get the updated time
        /// </summary>
        /// <param name="exchangeUpdatedTime">exchange Updated Time</param>
        private string GetTimeString(DateTime exchangeUpdatedTime)
        {
            // Elapsed seconds from the update time to local now; a future update time gives a
            // negative value, which falls through to the seconds branch.
            double listLastUsedSecondsInterval = (System.DateTime.Now - exchangeUpdatedTime).TotalSeconds;   // second     
            if (listLastUsedSecondsInterval > 60)
            {
                if (listLastUsedSecondsInterval > 3600)
                {
                    if (listLastUsedSecondsInterval > 86400)
                    {
                        // A month is taken as 2,592,000 seconds (30 × 86,400), and a year as 12
                        // such months.
                        if (listLastUsedSecondsInterval > 2592000) // 1 month
                        {
                            if (listLastUsedSecondsInterval > 2592000 * 12)
                            {
                                // E.g. 40,000,000 seconds: 40,000,000 / 2,592,000 / 12 ≈ 1.29,
                                // floored to "1 years ago".
                                return Convert.ToInt32(Math.Floor(listLastUsedSecondsInterval / 2592000 / 12)) + " years ago";
                            }
                            return Convert.ToInt32(Math.Floor(listLastUsedSecondsInterval / 2592000)) + " months ago";
                        }
                        return Convert.ToInt32(Math.Floor(listLastUsedSecondsInterval / 86400)) + " days ago";
                    }
                    // E.g. 7,200 seconds: it passes the 3,600 check but not the 86,400 one, so
                    // 7,200 / 3,600 = 2 gives "2 hours ago".
                    return Convert.ToInt32(Math.Floor(listLastUsedSecondsInterval / 3600)) + " hours ago";
                }
                return Convert.ToInt32(Math.Floor(listLastUsedSecondsInterval / 60)) + " minutes ago";
            }
            return Convert.ToInt32(Math.Floor(listLastUsedSecondsInterval)) + " seconds ago";
        }

        /// <summary>
        /// To Get Exchange details
        /// </summary>
        /// <param name="dataExchangeIdentifier">dataExchangeIdentifier</param>
        public void GetExchangeDetails(DataExchangeIdentifier dataExchangeIdentifier)
        {
            // With no subscriber this does nothing; the loading itself is left to whoever handles
            // LoadExchangeTrigger.
            LoadExchangeTrigger?.Invoke(dataExchangeIdentifier);
        }

        /// <summary>
        /// To Get Exchange details
        /// </summary>
        /// <param name="exchangeIdentifier">exchangeIdentifier</param>
        public async void GetExchangeDetailsDirectly(DataExchangeIdentifier exchangeIdentifier)
        {
            // Builds a fresh item view model for the identifier instead of using an item already
            // in a list, then refreshes it.
            IExchangeListItemViewModel exchangeListItemViewModel = await GetExchangeListItemViewModelAsync(exchangeIdentifier);
            if (exchangeListItemViewModel == null)
            {
                return;
            }
            GetLatestExchangeDetails(exchangeListItemViewModel);
        }

        /// <summary>
        /// To Get Latest Exchange details
        /// </summary>
        /// <param name="item">item</param>
        public async void GetLatestExchangeDetails(IExchangeListItemViewModel item)
        {
            // The token comes from the reader only when it is a BaseExchangeModel; any other
            // reader is called with CancellationToken.None.
            CancellationToken cancellationToken = (this.exchangeReader as BaseExchangeModel)?.GetCancellationToken() ?? CancellationToken.None;
            await this.exchangeReader.OnGetLatestExchangeDataAction(item.ExchangeItem, cancellationToken);
            // Cleared only after the reader call completes without throwing, so a failed or
            // cancelled refresh leaves the update flag set.
            item.IsUpdateAvailable = false;
        }
        #endregion
    }
}
