/*
 * Fetches an exchange's assets and relationships from the service in parallel, parses them into an
 * ExchangeData model, applies revision-filtered incremental updates, and writes the result to the
 * Persistence cache. Asset and relationship fetches each start a parent task that can queue
 * further sync branches into caller-owned task lists, which are awaited only after the parents
 * finish. Revision history is read page by page through a recursive cursor walk. Viewable
 * generation either defers to the cloud when a regional feature flag is on, or runs locally.
 * Locally it runs DesignTranslator to SVF, rewrites bubble.json, converts to a collaboration file
 * with the external FDXToCollab process, then calls GenerateOSSUrn, raising started and completed
 * events around the work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.Schemas.Models;
using Autodesk.DataExchange.Utilities;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.GeometryUtilities.ConversionAPI;
using Autodesk.DataExchange.Converters;
using Autodesk.GeometryPrimitives;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.Interface.DesignTranslator;
using Autodesk.DataExchange.DesignTranslator;
using System.Diagnostics;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DesignTranslator;

using GeneralException = Autodesk.DataExchange.Exceptions.CustomExceptions.GeneralException;
using System.IO;
using System.Threading.Tasks.Dataflow;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// Client class is responsible for handling exchange operations.
    /// </summary>
    public partial class Client : IClient, IApiContext
    {
        /// <summary>
        /// GetAssetsAndRelationshipsAsync Method
        /// </summary>
        /// <param name="exchangeIdentifier"></param>
        /// <param name="filters"></param>
        /// <param name="cursor"></param>
        /// <param name="assetResponses"></param>
        /// <param name="relationshipResponses"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        private async Task<string> GetAssetsAndRelationshipsAsync(IDataExchangeIdentifier exchangeIdentifier,
            QueryFilter filters, string cursor, List<AssetResponse> assetResponses, List<RelationshipResponse> relationshipResponses, CancellationToken ct)
        {
            // The outer metric spans both fetch phases below: the parent tasks, then the sync
            // branches they queued.
            Insights.Metrics.StartTracking("GetExchangeAssetsRelationships");
            List<Task> parallelSyncRequests = new List<Task>();


            // Relationship and asset branch tasks are kept in separate lists so each family can be
            // awaited as its own WhenAll group.
            List<Task> parallelRelSyncRequests = new List<Task>();

            List<Task> parallelAssetSyncRequests = new List<Task>();
            Insights.Metrics.CreateCounter("NumberofConcurrentAssetSyncBranches");
            Insights.Metrics.CreateCounter("NumberofConcurrentRelSyncBranches");
            // Both parent fetches start before either is awaited, so the relationship and asset
            // requests overlap; the same serialized filter and cursor go to both.
            var getRelsParallelTask = GetRelationshipsParallel(parallelRelSyncRequests, relationshipResponses,
                            exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, filters?.ToString(), cursor, cancellationToken: ct);
            var getAssetsParallelTask = GetAssetsParallel(parallelAssetSyncRequests, assetResponses,
                            exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, filters?.ToString(), cursor, cancellationToken: ct);
            parallelSyncRequests.Add(getRelsParallelTask);
            parallelSyncRequests.Add(getAssetsParallelTask);
            Insights.Metrics.StartTracking("GetExchangeAssetsRelationships.ParentTasks");
            // The branch lists are awaited only after this returns, because Task.WhenAll takes a
            // snapshot of a list when it is called and would miss branches the parents add later.
            await Task.WhenAll(parallelSyncRequests).ConfigureAwait(false);
            Insights.Metrics.StopTracking("GetExchangeAssetsRelationships.ParentTasks");
            Insights.Metrics.StartTracking("GetExchangeAssetsRelationships.AssetsParallelAlreadyRetrieved");
            // The asset task has already completed inside the WhenAll above; awaiting it again
            // only unwraps its string result, the root asset id.
            var rootAssetId = await getAssetsParallelTask.ConfigureAwait(false);
            Insights.Metrics.StopTracking("GetExchangeAssetsRelationships.AssetsParallelAlreadyRetrieved");

            Insights.Metrics.StartTracking("GetExchangeAssetsRelationships.AssetsandRelsSync");
            // Each list is wrapped in its own WhenAll now that the parents are done, so the
            // combined await covers every branch the parents queued.
            List<Task> parallelSyncTasks = new List<Task>() { Task.WhenAll(parallelRelSyncRequests), Task.WhenAll(parallelAssetSyncRequests) };
            await Task.WhenAll(parallelSyncTasks).ConfigureAwait(false);
            Insights.Metrics.StopTracking("GetExchangeAssetsRelationships.AssetsandRelsSync");
            Insights.Metrics.StopTracking("GetExchangeAssetsRelationships");

            // The counts come from the shared response lists, which the branches fill.
            var assetsCount = assetResponses.Count();
            var relsCount = relationshipResponses.Count();
            Logging.logger.Information($"AssetResponses: {assetsCount}, RelResponses: {relsCount}", nameof(GetAssetsAndRelationshipsAsync));

            // The root asset id from the asset fetch is handed back to the caller; the response
            // lists are outputs filled in place.
            return rootAssetId;
        }

        /// <summary>
        /// ParseAssetsAndRelationships Method
        /// </summary>
        /// <param name="exchangeData"></param>
        /// <param name="assetResponses"></param>
        /// <param name="relationshipResponses"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task ParseAssetsAndRelationships(ExchangeData exchangeData, List<AssetResponse> assetResponses, List<RelationshipResponse> relationshipResponses, CancellationToken cancellationToken)
        {
            // Parsing runs in two phases: the asset responses are converted first and added to
            // exchangeData.
            Insights.Metrics.StartTracking("AssetConverter.Parse");
            IEnumerable<BaseAsset> results = await GetService<AssetConverter>().ParseList(assetResponses, cancellationToken);
            Insights.Metrics.StopTracking("AssetConverter.Parse");
            exchangeData.AddRange(results);
            Insights.Metrics.StartTracking("RelationshipConverter.Parse");
            // The relationship parser receives the already populated exchangeData, which is why
            // the assets are added before it runs.
            GetService<RelationshipConverter>().ParseList(exchangeData, relationshipResponses, cancellationToken);
            Insights.Metrics.StopTracking("RelationshipConverter.Parse");
        }




        /// <summary>
        /// Writes the exchange to the Persistence cache on a thread-pool task that is not awaited,
        /// so the caller returns before the save finishes.
        /// </summary>
        private void CacheExchangeData(ExchangeData exchangeData, CancellationToken cancellationToken)
        {
            Task.Run(() =>
            {
                Insights.Metrics.StartTracking("GetExchangeDataAsync.SaveToCache");
                Persistence.Add(exchangeData.ExchangeID, exchangeData, null, true);
                Persistence.Save();
                // If the caller's token is cancelled later, the cache entry is removed again and
                // the store resaved; a token that is already cancelled runs this callback at once.
                cancellationToken.Register(() =>
                {
                    Persistence.Remove(exchangeData.ExchangeID);
                    Persistence.Save();
                });
                Insights.Metrics.StopTracking("GetExchangeDataAsync.SaveToCache");
            });
        }

        /// <summary>
        /// public method to retrieve Latest Exchange Data
        /// </summary>
        /// <param name="elementDataModel"></param>
        /// <param name="toRevision"></param>
        /// <param name="fromRevision"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>if success, returns string having latestRevisionId else will return error</returns>
        public async Task<IResponse<string>> RetrieveLatestExchangeDataAsync(ElementDataModel elementDataModel, string? toRevision = null, string? fromRevision = null, CancellationToken cancellationToken = default)
        {
            // A null elementDataModel passes null on, which the internal overload rejects with
            // ArgumentNullException.
            var exchangeRevisionResponse = await Response.Try(async () =>
            {
                return await RetrieveLatestExchangeDataAsync(elementDataModel?.ExchangeData,cancellationToken, toRevision,fromRevision).ConfigureAwait(false);
            }).ConfigureAwait(false);
            return exchangeRevisionResponse;
        }
        /// <summary>
        /// internal method to retrieve Latest Exchange Data
        /// </summary>
        /// <param name="exchangeData"></param>
        /// <param name="toRevision"></param>
        /// <param name="fromRevision"></param>
        /// <param name="executionOrder"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>if success, returns string having latestRevisionId else will return error</returns>
        internal async Task<string> RetrieveLatestExchangeDataAsync(ExchangeData exchangeData, CancellationToken cancellationToken, string? toRevision = null, string? fromRevision = null, ExecutionOrder executionOrder = ExecutionOrder.ChildrenToParent)
        {
            // Applies the changes between two snapshot revisions to an existing ExchangeData in
            // place and returns the newest revision id. It returns string.Empty when no assets
            // come back.
            try
            {
                if (exchangeData == null)
                {
                    throw new ArgumentNullException("exchangeData is null.");
                }

                // One shared task list collects the branch requests of both fetches and is awaited
                // once after both parent calls return.
                List<Task> parallelSyncRequests = new List<Task>();
                List<AssetResponse> assetResponses = new List<AssetResponse>();
                List<RelationshipResponse> relationshipResponses = new List<RelationshipResponse>();

                QueryFilter? filters = null;
                // The start revision comes from fromRevision when given, otherwise from the root
                // asset's current revision; with neither, no start filter is set and the full
                // exchange is requested. Example: fromRevision "r5" gives
                // exchange.snapshot.fromRevision=r5.
                if (!string.IsNullOrEmpty(fromRevision))
                {
                    filters = new QueryFilter();
                    filters.Filters = new Dictionary<string, string> { { "exchange.snapshot.fromRevision", fromRevision } };
                }
                else if (!string.IsNullOrEmpty(exchangeData.RootAsset?.Revision))
                {
                    filters = new QueryFilter();
                    filters.Filters = new Dictionary<string, string> { { "exchange.snapshot.fromRevision", exchangeData.RootAsset.Revision } };
                }
                //end revision
                if (!string.IsNullOrEmpty(toRevision))
                {
                    if (filters == null)
                    {
                        filters = new QueryFilter();
                    }
                    filters.Filters.Add("exchange.snapshot.toRevision", toRevision);
                }


                // Unlike GetAssetsAndRelationshipsAsync, each parent call is awaited in turn here,
                // and no cursor is passed.
                await GetRelationshipsParallel(parallelSyncRequests, relationshipResponses,
                                    exchangeData.ExchangeIdentifier.CollectionId, exchangeData.ExchangeIdentifier.ExchangeId, filters?.ToString(), cancellationToken: cancellationToken);

                await GetAssetsParallel(parallelSyncRequests, assetResponses,
                                    exchangeData.ExchangeIdentifier.CollectionId, exchangeData.ExchangeIdentifier.ExchangeId, filters?.ToString(), cancellationToken: cancellationToken);


                await Task.WhenAll(parallelSyncRequests);
                var assetsCount = assetResponses.Count();
                var relsCount = relationshipResponses.Count();
                Logging.logger.Information($"AssetResponses: {assetsCount}, RelResponses: {relsCount}", nameof(RetrieveLatestExchangeDataAsync));
                IEnumerable<BaseAsset> results = await GetService<AssetConverter>().ParseList(assetResponses, cancellationToken);

                string? latestRevisionId = null;
                // With no parsed assets nothing is applied: the root revision is not changed and
                // no cache write is started.
                if (results.Any())
                {
                    var exchangeStreamIdentifier = exchangeData.ExchangeIdentifier;
                    var exchangeRevisions = await GetExchangeRevisionsAsync(exchangeStreamIdentifier).ConfigureAwait(false);
                    // The first entry of the revision list returned by the service is taken as the
                    // latest revision.
                    latestRevisionId = exchangeRevisions.Value.First().Id;
                    
                    // The counters are used only in the log line below: cnt counts created, cnt3
                    // modified, cnt2 modified assets that had to be inserted, and cnt4 deleted.
                    var cnt = 0;
                    var cnt2 = 0;
                    var cnt3 = 0;
                    var cnt4 = 0;
                    foreach (var asset in results)
                    {
                        // Each asset's Status decides how it is applied. Assets with any other
                        // status are skipped.
                        switch (asset.Status)
                        {
                            case SchemaObjects.Assets.Status.Created:
                                try
                                {
                                    exchangeData.Add(asset);
                                    cnt++;
                                }
                                catch (Exception e)
                                {
                                    if (exchangeData.GetAssetById(asset.Id) != null)
                                    {
                                        exchangeData.Update(asset, true);
                                        cnt3++;
                                        cnt--;
                                    }
                                }
                                break;
                            case SchemaObjects.Assets.Status.Modified:
                                cnt3++;
                                // A Modified asset that Update reports as not applied is added as
                                // new and moved from the modified count to the modif-inserted
                                // count.
                                var success = exchangeData.Update(asset, true);
                                if (!success)
                                {
                                    exchangeData.Add(asset);
                                    cnt2++;
                                    cnt3--;
                                }
                                break;
                            case SchemaObjects.Assets.Status.Deleted:
                                exchangeData.Remove(asset, true);
                                cnt4++;
                                break;
                            default:
                                break;
                        }
                    }
                    Logging.logger?.Information($"Assets created: {cnt}, modified: {cnt3}, modif-inserted: {cnt2}, deleted: {cnt4}  ", nameof(RetrieveLatestExchangeDataAsync));
                    // Relationships are parsed only after every asset change has been applied,
                    // using the caller's executionOrder, which defaults to ChildrenToParent.
                    GetService<RelationshipConverter>().ParseList(exchangeData, relationshipResponses, cancellationToken, executionOrder);

                    // The root asset is stamped with the latest revision so a later call without
                    // fromRevision starts from it.
                    if (!string.IsNullOrEmpty(latestRevisionId))
                    {
                        exchangeData.RootAsset.SetRevision(latestRevisionId);
                    }

                    // This cache write is not awaited. The previous cached copy is read first so
                    // that cancelling the token afterwards puts that copy back rather than leaving
                    // the updated data.
                    _ = Task.Run(() =>
                    {
                        Insights.Metrics.StartTracking("RetrieveLatestExchangeDataAsync.SaveToCache");
                        ExchangeData? previousExchange = Persistence.Get<ExchangeData>(exchangeData.ExchangeID, false);
                        Persistence.Add(exchangeData.ExchangeID, exchangeData, null, true);
                        Persistence.Save();
                        cancellationToken.Register(() =>
                        {
                            Persistence.Add(exchangeData.ExchangeID, previousExchange);
                            Persistence.Save();
                        });
                        Insights.Metrics.StopTracking("RetrieveLatestExchangeDataAsync.SaveToCache");
                    });

                    // Cancellation is checked only after the in-memory updates and the cache task
                    // have started, so a cancelled call throws with exchangeData already changed.
                    cancellationToken.ThrowIfCancellationRequested();
                    return latestRevisionId;
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                // Any failure marks the current session as failed and is logged. API errors are
                // converted through CustomAPIException, and all others are rethrown unchanged.
                SessionManager.GetInstance().SetCurrentSessionAsFailed(ex);
                Logging.logger?.Error(ex);
                if (ex is OpenAPI.ApiException apiEx)
                {
                    throw CustomAPIException(apiEx);
                }
                throw;
            }
        }

        /// <summary>
        /// Appends one page of snapshot revisions to output and recurses with the returned cursor
        /// until the cursor is empty, so pages end up in service order. Example: two pages of 50
        /// and 10 give 60 entries from two calls.
        /// </summary>
        private async Task PopulateExchangeRevisionsAsync(string collectionId, string exchangeId, string? cursor, List<RevisionResponse> output)
        {
            PaginatedRevisionResponse exchangeRevisions = await GetAPI().GetExchangeSnapshotRevisionsAsync(collectionId, exchangeId, cursor, null, null);
            output.AddRange(exchangeRevisions.Results);
            if (!string.IsNullOrEmpty(exchangeRevisions.Pagination.Cursor))
            {
                await PopulateExchangeRevisionsAsync(collectionId, exchangeId, exchangeRevisions.Pagination.Cursor, output);
            }
        }

        /// <summary>
        /// public method to retrieve Exchange Revisions
        /// </summary>
        /// <param name="dataExchangeIdentifier"></param>
        /// <returns>if success, returns exchange revisions else will return error</returns>
        public async Task<IResponse<IEnumerable<ExchangeRevision>>> GetExchangeRevisionsAsync(IDataExchangeIdentifier dataExchangeIdentifier)
        {
            var response = await Response.Try(async () =>
            {
                // Errors raised inside the internal call are handled by Response.Try rather than
                // thrown to the caller.
                return await GetExchangeRevisionsAsyncInternal(dataExchangeIdentifier).ConfigureAwait(false);
            }).ConfigureAwait(false);
            return response;
        }
        private async Task<IEnumerable<ExchangeRevision>> GetExchangeRevisionsAsyncInternal(IDataExchangeIdentifier exchangeIdentifier)
        {
            try
            {
                List<RevisionResponse> revisions = new List<RevisionResponse>();
                await PopulateExchangeRevisionsAsync(exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, null, revisions);
                // All pages have been read at this point. Only the mapping to ExchangeRevision is
                // deferred and runs each time the sequence is enumerated.
                return revisions.Select(revision =>
                {
                    return new ExchangeRevision
                    {
                        id = revision.RevisionId,
                        lastModifiedUTC = revision.ChangeTime.UtcDateTime
                    };
                });
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(ex);
                throw;
            }
        }

        private bool IsApplicationCategoryAttribute(AttributeResponse attribute)
        {
            // A null category yields false through the null-coalescing fallback; the comparison
            // ignores case.
            return attribute.Category?.Equals("application", StringComparison.OrdinalIgnoreCase) ?? false;
        }


        /// <summary>
        /// Removes a leading "platformAttribute-" prefix, matched without regard to case. For
        /// example "platformAttribute-Width" becomes "Width", and a name without the prefix is
        /// returned as is.
        /// </summary>
        private string GetApplicationAttributeName(AttributeResponse attribute)
        {
            try
            {

                // A null or empty name yields an empty string.
                if (string.IsNullOrEmpty(attribute.Name))
                {
                    return string.Empty;
                }
                else if (attribute.Name.StartsWith("platformAttribute-", StringComparison.OrdinalIgnoreCase))
                {
                    return attribute.Name.Substring("platformAttribute-".Length);
                }

                return attribute.Name;
            }
            catch (Exception e)
            {
                // Any exception is logged as a warning and an empty string is returned instead of
                // rethrowing.
                Logging.logger?.Warning(e.Message, nameof(GetApplicationAttributeName));
            }
            return string.Empty;
        }

        /// <summary>
        /// Generate Viewable for the exchange data.
        /// </summary>
        /// <param name="exchangeID"></param>
        /// <param name="collectionId"></param>
        /// <param name="viewableWorldCoordinates"></param>
        /// <returns></returns>
        [Obsolete("GenerateViewableAsync(string exchangeID, string collectionId, ViewableWorldCoordinates viewableWorldCoordinates = null) is deprecated, Please use GenerateViewableAsync(string exchangeID, string collectionId)")]
        public async Task GenerateViewableAsync(string exchangeID, string collectionId, ViewableWorldCoordinates? viewableWorldCoordinates = null)
        {
            // The coordinates are stored on the client, where GenerateViewableAsyncInternal picks
            // them up for one run and then clears them.
            if ( viewableWorldCoordinates != null )
                ViewableWorldCoordinates = viewableWorldCoordinates;

            await GenerateViewableAsyncInternal( exchangeID, collectionId ).ConfigureAwait( false );
        }

        /// <summary>
        /// Generate Viewable for the exchange data.
        /// </summary>
        /// <param name="exchangeID"></param>
        /// <param name="collectionId"></param>
        /// <returns></returns>
        public async Task<IResponse<bool>> GenerateViewableAsync(string exchangeID, string collectionId)
        {
            var response = await Response.Try(async () =>
            {
                // The internal result, true on success, is wrapped in the IResponse.
                return await GenerateViewableAsyncInternal( exchangeID, collectionId ).ConfigureAwait( false );
            }).ConfigureAwait( false );
            return response;
            
        }

        /// <summary>
        /// Internal Method for GenerateViewableAsync
        /// </summary>
        /// <param name="exchangeID"></param>
        /// <param name="collectionId"></param>
        /// <returns></returns>
        /// <exception cref="ViewableGenerationException"></exception>
        [Obsolete("GenerateViewableAsyncInternal(string exchangeID, string collectionId) will be deprecated, since we are starting Viewable generation on cloud conditionally, for some clients")]
        internal async Task<bool> GenerateViewableAsyncInternal(string exchangeID, string collectionId)
        {
            // The finalize-exchange step may be absent, so every use of it below is
            // null-conditional.
            var finalizeExchangeStep = ProgressStepsManager.GetProgressStep(ProgressStepId.FinalizeExchange);

            // The region comes from the cached exchange's hub; if the lookup fails it is an empty
            // string, which is what the feature flag is then checked against.
            var region = await GetRegionFromExchangeID( exchangeID );
            // With the cloud extraction flag on for this region, no local files are produced: the
            // finalize step is completed and true is returned at once.
            if ( FeatureFlagController.GetFlagStatus( "enable-dx-to-lmv-extraction-connector", region ) )
            {
                SDKOptions.Logger.Debug( $"Cloud Viewable Generation triggered...", nameof( GenerateViewableAsyncInternal ) );
                finalizeExchangeStep?.MarkAsComplete();
                return true;
            }

            SDKOptions.Logger.Debug( $"Local Viewable Generation triggered...", nameof( GenerateViewableAsyncInternal ) );

            // Coordinates are chosen in this order: values set through the obsolete overload, then
            // the cached exchange's root asset vectors, then a default ViewableWorldCoordinates.
            ViewableWorldCoordinates? worldCoordinates = ViewableWorldCoordinates;
            if (worldCoordinates == null)
            {
                worldCoordinates = GetViewableWorldCoordinates(exchangeID);
            }
            else
            {
                // Clearing the stored value makes coordinates from the obsolete overload apply to
                // this run only.
                ViewableWorldCoordinates = null;
            }
            if (worldCoordinates == null)
            {
                worldCoordinates = new ViewableWorldCoordinates();
            }
            Insights.Metrics.StartTracking("GenerateACCViewable");
            //call internal Viewable library for generation
            ViewableDetails generateACCViewableResult = new ViewableDetails() { ExchangeId = exchangeID };
            var svfSourceFolderPath = Path.Combine(this.WorkSpaceUserViewablesPath, "SVFSourceFolder");
            CheckIfFolderExists(svfSourceFolderPath);
            var collaborationFilePath = Path.Combine(this.WorkSpaceUserViewablesPath, "CollaborationFile");
            CheckIfFolderExists(collaborationFilePath);
            try
            {
                // The same ViewableDetails instance goes to both events and is changed afterwards.
                // Because the started handler runs on the thread pool, it may already see a later
                // status.
                generateACCViewableResult.Status = ViewableGenerationStatus.Generating;
                ViewableGenerating(generateACCViewableResult);
                DXInputOptions DXInput = new DXInputOptions(ExchangeAPIBaseURL)
                {
                    ExchangeId = exchangeID,
                    CollectionId = collectionId,
                    AccessToken = SDKOptions.AuthProvider.GetAuthToken()
                };
                SVFOutputOptions SVFOutput = new SVFOutputOptions()
                {
                    OutputFolder = svfSourceFolderPath,
                    ViewData = worldCoordinates.GetViewData()
                };
                // Each run writes to its own log file, named with a new GUID. The
                // TranslationException handler below reads this file.
                DesignTranslator.TranslatorLog = Path.Combine(DesignTranslatorLogPath, Guid.NewGuid().ToString() + ".txt");

                //Generate SVF using DesignTranslator Lib
                DesignTranslator.Run(DXInput, SVFOutput);

                //After SVF generation copy SVF result to the output folder
                CopyDirectory(Path.Combine(svfSourceFolderPath, exchangeID), Path.Combine(svfSourceFolderPath, "output"));

                //Point the viewable paths in bubble.json to the output folder (Currently, viewable name contain exchange id)
                string content = File.ReadAllText(Path.Combine(svfSourceFolderPath, "output", "bubble.json"));
                // Viewable paths in bubble.json start with the exchange id. For exchange "abc",
                // "abc/1" becomes "output/1" to match the copied folder.
                content = content.Replace(exchangeID + "/1", "output/1");

                File.WriteAllText(Path.Combine(svfSourceFolderPath, "output", "bubble.json"), content);

                // Path to exe.
                string exePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "FDXToCollab", "FDXToCollab.exe");
                string databasePath = Path.Combine(collaborationFilePath, exchangeID + ".collaboration");
                ProcessStartInfo ProcessInfo;
                Process Process;

                ProcessInfo = new ProcessStartInfo();
                ProcessInfo.FileName = exePath;
           
                // Both paths are wrapped in double quotes so spaces in them do not split the
                // arguments.
                ProcessInfo.Arguments = "\"" + svfSourceFolderPath + "\" " +
                    "\"" + databasePath + "\"";
                ProcessInfo.UseShellExecute = false;
                ProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
                ProcessInfo.CreateNoWindow = true;
                ProcessInfo.RedirectStandardOutput = true;

                Process = Process.Start(ProcessInfo);
                // Standard output is read to the end before WaitForExit, so the child process
                // cannot block on a full output pipe while this code waits for it to exit.
                string output = Process.StandardOutput.ReadToEnd();
                Process.WaitForExit();
                // Any non-zero exit code is treated as a failed conversion. The captured output is
                // not examined.
                if (Process.ExitCode != 0)
                {
                    throw new ViewableGenerationException("Unable to convert SVF to Collaboration.");
                }
                finalizeExchangeStep?.UpdateProgress();
                Dictionary<string, string> viewableTypeSVFItemsKeyPair = new Dictionary<string, string>();
                // The dictionary has a single entry: a new GUID key mapped to the collaboration
                // file path, which GenerateOSSUrn receives.
                viewableTypeSVFItemsKeyPair.Add(Guid.NewGuid().ToString(), databasePath);
                //Generate Encoded OSS Urn and Save snapshots.
                await GenerateOSSUrn(exchangeID, collectionId, viewableTypeSVFItemsKeyPair);

                generateACCViewableResult.Status = ViewableGenerationStatus.Success;
                finalizeExchangeStep?.MarkAsComplete();

                return true;
            }
            catch (Autodesk.DataExchange.Exceptions.CustomExceptions.ValidationException vEx)
            {
                //Invalid User Input.
                generateACCViewableResult.Status = ViewableGenerationStatus.Failure;
                // The SDK's own exception types are rethrown with the message and inner exception
                // copied, and the status is set to Failure first.
                throw new Exceptions.CustomExceptions.ValidationException(vEx.Message, vEx.InnerException);
            }
            catch (Exceptions.CustomExceptions.TranslationException tEx)
            {
                // When the translator log has content and the inner message reports a non-zero
                // translator exit, true is returned without rethrowing. The status then stays
                // Generating when the completion event fires.
                if (File.Exists(DesignTranslator.TranslatorLog) && File.ReadAllLines(DesignTranslator.TranslatorLog).Any())
                {
                    if (tEx.InnerException?.Message == "Translator exe returned non-zero exit code")
                    {
                        return true;
                    }
                }
                generateACCViewableResult.Status = ViewableGenerationStatus.Failure;
                throw new Exceptions.CustomExceptions.TranslationException(tEx.Message, tEx.InnerException);

            }
            catch (Autodesk.DesignTranslator.GeneralException gEx)
            {
                generateACCViewableResult.Status = ViewableGenerationStatus.Failure;
                throw new GeneralException(gEx.Message, gEx.InnerException);
            }
            catch (Exception)
            {
                generateACCViewableResult.Status = ViewableGenerationStatus.Failure;
                throw;
            }
            finally
            {
                // The completion event is raised whether the run succeeds or fails, carrying the
                // final status, and the metric is stopped.
                ViewableGenerated(generateACCViewableResult);
                Insights.Metrics.StopTracking("GenerateACCViewable");
            }
        }

        /// <summary>
        /// Get the hub region of the exchange
        /// </summary>
        /// <param name="exchangeID"></param>
        /// <returns></returns>
        private async Task<string> GetRegionFromExchangeID( string exchangeID )
        {
            var hubRegion = string.Empty;
            // The exchange must already be in the Persistence cache. If it is missing, the
            // dereference inside the try throws, the error is logged, and an empty region is
            // returned.
            var exchangeData = (Models.ExchangeData?)Persistence.Get<ExchangeData>( exchangeID );
            try
            {
                hubRegion = await SDKOptions.HostingProvider.GetRegionAsync( exchangeData.ExchangeIdentifier.HubId ).ConfigureAwait( false );
            }
            catch ( Exception ex )
            {
                Logging.logger?.Error( ex );
            }

            return hubRegion;
        }

        /// <summary>
        /// Get Viewable World Coordinates.
        /// </summary>
        /// <param name="exchangeID"></param>
        /// <returns></returns>
        private ViewableWorldCoordinates? GetViewableWorldCoordinates(string exchangeID)
        {
            // Any failure, including a root asset that is not a DesignAsset, is logged and yields
            // null, which makes the caller use default coordinates.
            try
            {
                var exchangeData = (Models.ExchangeData?)Persistence.Get<ExchangeData>(exchangeID);

                if (exchangeData == null)
                {
                    // A missing cache entry or missing coordinate vectors also return null.
                    return null;
                }
                var coordinateSystemVectors = (exchangeData.P_RootAsset as Autodesk.DataExchange.SchemaObjects.Assets.DesignAsset).CoordinateSystemVector;
                if ( coordinateSystemVectors == null)
                {
                    return null;
                }

                // The up, front and north vectors of the root asset's coordinate system map
                // directly onto the viewable coordinates.
                return new ViewableWorldCoordinates()
                {
                    UP = coordinateSystemVectors.UpVector,
                    Front = coordinateSystemVectors.FrontVector,
                    North = coordinateSystemVectors.NorthVector
                };
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Copies a directory tree recursively, files before subfolders. The source must exist, or
        /// DirectoryNotFoundException is thrown.
        /// </summary>
        private void CopyDirectory(string sourceDir, string destinationDir)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDir);
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory not found: " + dir.FullName);
            }
            Directory.CreateDirectory(destinationDir);

            foreach (FileInfo file in dir.GetFiles())
            {
                string targetFilePath = Path.Combine(destinationDir, file.Name);
                // CopyTo is called without the overwrite flag, so it throws IOException if a file
                // of that name is already in the destination.
                file.CopyTo(targetFilePath);
            }

            foreach (DirectoryInfo subDir in dir.GetDirectories())
            {
                string newDestinationDir = Path.Combine(destinationDir, subDir.Name);
                CopyDirectory(subDir.FullName, newDestinationDir);
            }
        }

        private void ViewableGenerated(ViewableDetails viewableGenerationCompleted)
        {
            try
            {
                // The handler is copied to a local first so that an unsubscribe between the null
                // check and the call cannot cause a null invocation.
                var handler = ViewableGenerationCompleted;
                if (handler != null)
                {
                    // The handler runs on the thread pool without being awaited. Exceptions it
                    // throws there are not caught by this try, which only covers scheduling it.
                    Task.Run(() => handler(viewableGenerationCompleted, EventArgs.Empty));
                }
            }
            catch (Exception ex)
            {
                Logging.logger?.Warning(ex.Message, nameof(ViewableGenerated));
            }
        }

        private void ViewableGenerating(ViewableDetails viewableGenerationCompleted)
        {
            try
            {
                // Raises ViewableGenerationStarted the same way: copied to a local, run on the
                // thread pool and not awaited.
                var handler = ViewableGenerationStarted;
                if (handler != null)
                {
                    Task.Run(() => handler(viewableGenerationCompleted, EventArgs.Empty));
                }
            }
            catch (Exception ex)
            {
                Logging.logger?.Warning(ex.Message, nameof(ViewableGenerating));
            }
        }
    }
}
