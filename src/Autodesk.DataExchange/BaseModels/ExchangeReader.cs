/*
 * Reads data exchanges through an IClient together with the hosting provider and logger held in
 * SDK options. GetExchangeAsync fetches one exchange's details and maps them into a DataExchange.
 * GetLatestUpdatesForExchangesAsync checks many exchanges at once, comparing each stored version
 * number with the service's latest. GetValidExchangesAsync works one hub region at a time: it
 * drops exchanges whose folders are reported deleted, then fills in the rest from metadata through
 * GetExchangeMetaDataAsync, whose concurrent calls add to one shared list under a lock. SDK
 * options come from the constructor when the client is the concrete Client, or later from
 * SetSDKOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Collections.Concurrent;
using Autodesk.DataExchange.BaseModels.Helper;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;

namespace Autodesk.DataExchange.BaseModels
{
    /// <inheritdoc />
    /// <summary>
    /// ExchangeSDK interface implementation for the Platform API.
    /// </summary>
    internal class ExchangeReader : IExchangeReader
    {
        /// <summary>
        /// Stays null when the client is not the concrete Client and SetSDKOptions has not been
        /// called; the logger is reached only through null-conditional access, so logging is then
        /// skipped.
        /// </summary>
        protected SDKOptions? _sDKOptions;

        /// <summary>
        /// Exchange SDK client to get exchange details.
        /// </summary>
        protected internal IClient Client { get; }

        /// <summary>
        /// Replaces whatever options the constructor took from the client, and takes effect for
        /// every later call on this reader.
        /// </summary>
        internal void SetSDKOptions(SDKOptions sdkOptions)
        {
            _sDKOptions = sdkOptions;
        }

        /// <summary>
        /// Exchange reader constructor.
        /// </summary>
        /// <param name="client"></param>
        internal ExchangeReader(IClient client)
        {
            Client = client;
            // The as cast gives null for any other IClient implementation, which leaves the
            // options unset.
            _sDKOptions = (Client as Client)?.SDKOptions;
        }

        /// <summary>
        /// Get exchange details by exchange identifier.
        /// </summary>
        /// <param name="exchangeIdentifier"></param>
        /// <returns></returns>
        public async Task<Core.Models.DataExchange?> GetExchangeAsync(
            DataExchangeIdentifier exchangeIdentifier)
        {
            ExchangeDetails? exchangeDetails = null;
            var response = await Client.GetExchangeDetailsAsync(exchangeIdentifier);
            // On failure the first error decides what is thrown: its message wrapped in a new
            // Exception, or else the exception the error carries.
            if (response.IsFailed)
            {
                var errors = response.Errors.First();
                if (errors.Message != null)
                {
                    throw new Exception(errors.Message);
                }
                else
                {
                    throw errors.Exception!;
                }
            }

            exchangeDetails = response.Value;
            // A successful response without a value gives null instead of throwing.
            if (exchangeDetails == null)
            {
                return null;
            }

            var dataExchange = new Core.Models.DataExchange();
            dataExchange.FromExchangeDetails(exchangeDetails);
            return dataExchange;
        }

        /// <summary>
        /// Unload Exchange
        /// </summary>
        /// <param name="exchanges"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public Task<IEnumerable<string>> UnloadExchangesAsync(List<ExchangeItem> exchanges)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This method need to override at revit plugin to verify whether user is authenticated or not.
        /// </summary>
        /// <returns></returns>
        public Task<bool> ValidateGetLatestExchangeAsync()
        {
            // Completes with true at once, without any check.
            return Task.FromResult(true);
        }

        /// <summary>
        /// This method need to override at revit plugin to verify whether user is authenticated or not.
        /// </summary>
        /// <returns></returns>
        public Task<bool> ValidateGetLatestExchangeDetailsAsync()
        {
            // Completes with true at once, without any check.
            return Task.FromResult(true);
        }

        /// <summary>
        ///     Fills in the exchange details based on the exchange metadata.
        /// </summary>
        /// <param name="dataExchange"></param>
        /// <param name="response"></param>
        /// <param name="syncObject"></param>
        /// <returns></returns>
        private async Task GetExchangeMetaDataAsync(Core.Models.DataExchange dataExchange,
            List<Core.Models.DataExchange> response, object syncObject)
        {
            try
            {
                // Metadata is looked up by the exchange's project URN and file URN.
                var exchangeMetaData =
                    await _sDKOptions?.HostingProvider?.GetExchangeMetaDataAsync(dataExchange.ProjectURN,
                        dataExchange.FileURN)!;
                if (exchangeMetaData != null)
                {
                    ExchangeDetails? exchangeDetails = null;
                    var currentVersion = dataExchange.GetExchangeVersion();
                    var latestVersion = currentVersion;
                    // Only metadata whose Hidden flag is false leads to a details request, so
                    // hidden exchanges keep exchangeDetails null and are not added to the
                    // response.
                    if (exchangeMetaData is { Data.Attributes.Hidden: false })
                    {
                        // The latest version is the highest VersionNumber among the included
                        // entries, e.g. entries 3 and 5 with current version 4 give 5. A null or
                        // empty Included falls back to the current version, so no update is
                        // flagged.
                        latestVersion = exchangeMetaData?.Included?.Max(n => n?.Attributes?.VersionNumber) ?? currentVersion;
                        var exchangeDetailIdentifier = new DataExchangeIdentifier
                        {
                            CollectionId = dataExchange.CollectionID,
                            ExchangeId = dataExchange.ExchangeID,
                            HubId = dataExchange.HubId,
                        };
                        var response1 = await Client.GetExchangeDetailsAsync(exchangeDetailIdentifier);
                        if (response1.IsFailed)
                        {
                            var errors = response1.Errors.First();
                            if (errors.Message != null)
                            {
                                throw new Exception(errors.Message);
                            }
                            else
                            {
                                throw errors.Exception!;
                            }
                        }

                        exchangeDetails = response1.Value;
                    }

                    // Calls for several exchanges run at once and add to the same response list,
                    // so the list and the exchange fields are changed only under the shared lock.
                    lock (syncObject)
                    {
                        if (exchangeDetails != null)
                        {
                            dataExchange.FromExchangeDetails(exchangeDetails, false);
                            dataExchange.ExchangeDescription = "";
                            dataExchange.IsValid = true;
                            dataExchange.FolderPath = exchangeMetaData.Data!.Attributes.PathInProject;
                            dataExchange.CreatedBy = exchangeMetaData.Data!.Attributes.CreateUserName;
                            dataExchange.UpdatedBy = exchangeMetaData.Data!.Attributes.LastModifiedUserName;
                            // With the example above, 5 > 4 makes this true.
                            dataExchange.IsUpdateAvailable = latestVersion > currentVersion;
                            // The cast gives null when the metadata's thumbnail is not an Image.
                            var thumbnailStream = exchangeMetaData.ThumbnailsImage as Image;
                            // The thumbnail is stored under the connector root path and keyed by
                            // the exchange ID.
                            dataExchange.ExchangeThumbnail = Helper.Utilities.SaveExchangeThumbnail(
                                _sDKOptions?.ConnectorRootPath,
                                exchangeDetails.ExchangeID, thumbnailStream, _sDKOptions?.Logger);
                            // The last-modified time is copied only when no newer version exists;
                            // otherwise Updated keeps its earlier value.
                            if (!dataExchange.IsUpdateAvailable)
                            {
                                dataExchange.Updated = exchangeDetails.LastModifiedTime;
                            }

                            response.Add(dataExchange);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so it reaches the Task.WhenAll in
                // GetValidExchangesAsync.
                _sDKOptions?.Logger?.Error(ex.Message, nameof(GetExchangeMetaDataAsync));
                throw;
            }
        }

        /// <summary>
        /// Get latest updates for exchanges.
        /// </summary>
        /// <param name="dataExchanges"></param>
        /// <returns></returns>
        public async Task<List<Core.Models.DataExchange>> GetLatestUpdatesForExchangesAsync(
            List<Core.Models.DataExchange> dataExchanges)
        {
            // A concurrent bag because the lambdas below may add from several threads at once; the
            // result order therefore need not follow the input order.
            var updatedExchanges = new ConcurrentBag<Core.Models.DataExchange>();
            // Select with an async lambda starts one request per exchange, and ToList makes every
            // request start before the wait.
            var tasks = dataExchanges.Select(async exchange =>
            {
                try
                {
                    var dataExchangeIdentifier = new DataExchangeIdentifier
                    {
                        CollectionId = exchange.CollectionID, ExchangeId = exchange.ExchangeID, HubId = exchange.HubId
                    };

                    var response = await Client.GetLatestExchangeVersionAsync(dataExchangeIdentifier);
                    if (response is not null)
                    {
                        // The stored version defaults to 1 when FileVersionId cannot be parsed.
                        // The service version defaults to the stored one, so an unreadable
                        // response never flags an update; e.g. "...=3" stored and "...=5" returned
                        // gives 5 > 3.
                        var currVersionNumber = ExtractVersionFromUrn(exchange.FileVersionId, 1);
                        int serviceVersionNumber = ExtractVersionFromUrn(response.Value, currVersionNumber);
                        // The flag is written on the caller's own exchange object, whether or not
                        // the exchange is returned.
                        exchange.IsUpdateAvailable = serviceVersionNumber > currVersionNumber;
                        if (exchange.IsUpdateAvailable)
                        {
                            updatedExchanges.Add(exchange);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one exchange is logged as a warning and that exchange is
                    // skipped, so the other checks still finish.
                    _sDKOptions?.Logger?.Warning(ex.Message, nameof(GetLatestUpdatesForExchangesAsync));
                }
            }).ToList();

            await Task.WhenAll(tasks);

            return updatedExchanges.ToList();
        }

        /// <summary>
        /// Parses the text after the last '=' as an integer, e.g. "x?version=7" gives 7. A string
        /// without '=' is parsed whole, and a null or non-numeric value gives defaultValue.
        /// </summary>
        private static int ExtractVersionFromUrn(string? urn, int defaultValue)
        {
            int sdkVersion = int.TryParse(urn?.Split(new[] { '=' }, StringSplitOptions.None)?.LastOrDefault(), out int version)
                ? version
                : defaultValue;

            return sdkVersion;
        }

        /// <summary>
        /// Get latest exchange data.
        /// </summary>
        /// <param name="exchangeItem"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public Task OnGetLatestExchangeDataAction(ExchangeItem exchangeItem,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Get valid exchanges based on search filter.
        /// </summary>
        /// <param name="exchangeSearchFilter"></param>
        /// <param name="dataExchanges"></param>
        /// <returns></returns>
        public async Task<List<Core.Models.DataExchange>> GetValidExchangesAsync(
            ExchangeSearchFilter? exchangeSearchFilter, List<Core.Models.DataExchange>? dataExchanges)
        {
            var allExchanges = new List<Core.Models.DataExchange>();
            // Exchanges are grouped by hub region; the regions are handled one after another,
            // while the work inside a region runs concurrently. The list must not be null.
            var regionWiseGroupedExchanges = dataExchanges!
                .GroupBy(n => n.HubRegion)
                .Select(n => n.ToList())
                .ToList();

            try
            {
                foreach (var exchanges in regionWiseGroupedExchanges!)
                {
                    var exchangesResponse = new List<Core.Models.DataExchange>();
                    var delectionFolderTask = new List<Task<List<DeletedFolders>>>();
                    // Exchanges are grouped by project here, and each project gets one
                    // deleted-folder check holding the folder URNs of all its exchanges.
                    foreach (var regionWiseExchanges in exchanges.GroupBy(n => n.ProjectURN)
                                 .Select(n => n.ToList()).ToList())
                    {
                        var delectionFolder =
                            _sDKOptions?.HostingProvider.CheckDeletedFoldersAsync(
                                regionWiseExchanges.First().ProjectURN!, regionWiseExchanges.Select(nn => nn.FolderURN).ToList()!);
                        delectionFolderTask.Add(delectionFolder!);
                    }
                    // All projects in the region must answer before any exchange is filtered,
                    // since the lookup below searches every project's results.
                    await Task.WhenAll(delectionFolderTask);
                    var deleteFolderList =
                        delectionFolderTask.Select(n => n.Result).ToList();
                    var task = new List<Task>();
                    var syncObject = new object();
                    foreach (var dataExchange in exchanges)
                    {
                        // Searches the results of every project for this exchange's folder URN and
                        // takes the first match.
                        var folder = deleteFolderList!
                            .Select(n => n.FirstOrDefault(f => f.FolderURN == dataExchange.FolderURN))
                            .FirstOrDefault(f => f != null);

                        // An exchange is kept when its folder is missing from the results or is
                        // not marked deleted.
                        if (folder == null || !folder.Deleted)
                        {
                                task.Add(GetExchangeMetaDataAsync(dataExchange, exchangesResponse,syncObject));
                        }
                    }

                    // Any exception from a metadata task surfaces here, is logged below and
                    // rethrown, so the exchanges gathered so far are not returned.
                    await Task.WhenAll(task);
                    // A region's results are added only after all its metadata tasks have
                    // finished.
                    allExchanges.AddRange(exchangesResponse);
                }
            }
            catch (Exception exception)
            {
                _sDKOptions?.Logger?.Error("Exception occured in GetValidExchangesAsync: " + exception.Message, nameof(GetValidExchangesAsync));
                throw;
            }

            return allExchanges;
        }

        public event Func<GetLatestExchangeDetailsEventArgs, Task>? GetLatestExchangeDetails;
        public event EventHandler<AfterGetLatestExchangeDetailsEventArgs>? AfterGetLatestExchangeDetails;
        public event EventHandler? BeforeGetLatestExchangeDetails;
    }
}
