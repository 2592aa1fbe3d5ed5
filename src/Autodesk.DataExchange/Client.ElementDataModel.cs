using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Services;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.OpenAPI;
using System.Net.NetworkInformation;
using FDX.Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Interface;
using System.IO;
using System.Net.Http.Json;
using System.Threading;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Newtonsoft.Json;
using Autodesk.DataExchange.SchemaObjects.Parameters;
using Newtonsoft.Json.Linq;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using System.Net.Http;
using System.Net.Http.Headers;
using Autodesk.GeometryPrimitives;
using Autodesk.DataExchange.Geometry;
using Autodesk.DataExchange.Geometry.BinaryPackUtils;
using System.Windows.Markup;
using Microsoft.Extensions.DependencyInjection;
using Autodesk.GeometryUtilities;
using Autodesk.GeometryUtilities.SDK;
using Autodesk.DataExchange.Core.Enums;
using System.Security.Cryptography;
using Autodesk.DataExchange.Extensions.Storage.File;
using Autodesk.DataExchange.Utilities;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;
using System.Web;
using Autodesk.DataExchange.SchemaObjects;
using Autodesk.DataExchange.Resiliency;
using Polly;
using HttpMethod = System.Net.Http.HttpMethod;
using Autodesk.DataExchange.Authentication;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Resources;
using Google.Protobuf.Collections;
using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.ProgressManager;
using System.Text;
using System.Threading;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.GeometryUtilities.MeshAPI;
using System.Linq.Expressions;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// The main object for managing the ALD toolkit encapsulating the client and providing an entry into the API for Fdx operations.
    /// </summary>
    public partial class Client : IClient
    {
        private void SetBinaryReferenceForGeometryAssetsLinkedToBinaryPack(
            BinaryPack binaryPack,
            ExchangeData exchangeData)
        {
            // all the geometry assets belonging to a binary asset need to be mapped back to the correct binary pack in ExchangeData
            foreach (var assetInfo in binaryPack.Assets)
            {
                var asset = exchangeData.GetAssetById(assetInfo.Id);
                var geometryAsset = asset as GeometryAsset;

                var binaryRef = new SchemaObjects.Components.BinaryReference
                {
                    Id = binaryPack.Id,
                    Revision = binaryPack.Revision,
                    Start = (uint)assetInfo.Start,
                    End = (uint)assetInfo.End
                };
                geometryAsset.BinaryReference = binaryRef;
            }
        }

        private async Task<BinaryUploadResponse>
            CreateBinaryPacksOnDX(DataExchangeIdentifier dataExchangeIdentifier, string fulfillmentId, int binaryPackCount, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var binariesList = new List<BinaryUploadRequestItem>();
            for (var i = 0; i < binaryPackCount; i++)
            {
                var id = Guid.NewGuid().ToString();
                binariesList.Add(new BinaryUploadRequestItem
                {
                    Id = id,
                    Parts = 1,
                    IncludeUploadUrl = true,
                    Type = BinaryUploadRequestItemType.BINARY
                });
            }

            var binaryUploadRequest = new BinaryUploadRequest
            {
                Binaries = binariesList
            };
            
            
            return await GetAPI().CreateBinaryAssetsAsync(dataExchangeIdentifier.CollectionId, 
                        dataExchangeIdentifier.ExchangeId,
                        fulfillmentId,
                        binaryUploadRequest, cancellationToken).ConfigureAwait(false);
        }

        private async Task UploadBinaryToUrl(string url, byte[] binaryData, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            
            var request = new HttpRequestMessage(HttpMethod.Put, url);
            var mediaHeader = new MediaTypeWithQualityHeaderValue("application/vnd.autodesk.fdx");
            request.Headers.Accept.Add(mediaHeader);
            
            request.Content = new ByteArrayContent(binaryData);
            request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/vnd.autodesk.fdx");
            
            await GetAPI().ExecuteAsync(request, cancellationToken).ConfigureAwait(false);
        }
        
#if EXCHANGE_DATA_ASSET_MAP
        // From a newer ExchangeData (AssetMap, DataMap, GetGeometryPathInformation) that is not in this repository;
        // GetAssetInfoBatches(ExchangeData) does the same job for the ExchangeData here.
        private IEnumerable<List<AssetInfo>> GetBatchedAssetInfos(ExchangeData exchangeData)
        {
            foreach (var exchangeDataRootAsset in exchangeData.AssetMap)
            {
                if (exchangeDataRootAsset.Value is not GeometryAsset geomAsset) continue;
                var geometryPathDictionary =  GetGeometryPathInformation(geomAsset, exchangeData.DataMap);
                if (geometryPathDictionary == null && geomAsset.BinaryReference == null)
                {
                    continue;
                }
                var paths = geometryPathDictionary == null ? (List<string>)[geomAsset.BinaryReference.Id]: geometryPathDictionary.Keys.ToList();
                var geometryBatchedPaths = GetBatchedAssetInfos(geomAsset, paths);

                foreach (var assetInfos in geometryBatchedPaths)
                {
                    yield return assetInfos;
                }
            }
        }
#endif

        private IEnumerable<List<AssetInfo>> GetBatchedAssetInfos(GeometryAsset geomAsset, List<string> paths)
        {
            var returnList = new List<AssetInfo>();
            int batchCount = 5000;
            for(int index = 0; index < paths.Count; index++)
            {
                string path = paths.ElementAt(index);
                returnList.Add(new AssetInfo
                {
                    Id = geomAsset.Id,
                    Path = path,
                    DisplayAngleUnits = geomAsset.DisplayAngleUnit?.TypeId,
                    DisplayLengthUnits = geomAsset.DisplayLengthUnit?.TypeId,
                    LengthUnits = geomAsset.LengthUnit?.TypeId,
                });
                if ((index + 1) % batchCount == 0 || index == paths.Count - 1)
                {
                    yield return returnList;
                    returnList.Clear();
                }
            }
        }

        /// <summary>
        /// Add Entry to geometryMapping so that translated geometries can be found with local paths
        /// </summary>
        /// <param name="geometryMappings">geometryMappings for asset Info</param>
        /// <param name="mapping">Dictionary<string,string> mapping for geometrySDk</param>
        private void AddGeometryMapping(Dictionary<string,string> geometryMappings,Dictionary<string,string> mapping) 
        {
            foreach(var keyValuePair in geometryMappings)
            {
                mapping.Add(keyValuePair.Key,keyValuePair.Value);
            }
        }

        private async Task<IEnumerable<AssetInfo>> GetAllAssetInfosWithTranslatedGeometryPath(DataExchangeIdentifier exchangeIdentifier, string fulfillmentId, ExchangeData exchangeData, CancellationToken cancellationToken)
        {
            IProgressStep translateModelStep = ProgressStepsManager.GetProgressStep(ProgressStepId.TranslateModel);
            Insights.Metrics.StartTracking("GetAllAssetInfosWithTranslatedGeometryPath");

            // Context and UserFilePath was already set in client constructor. We need to generate random directory and update logPath here.
            var geomSDK = GeometrySDK;
            var outputGuid = Guid.NewGuid().ToString("N");
            var userGeometryPath = Path.Combine(WorkSpaceUserGeometryPath, outputGuid);
            Directory.CreateDirectory(userGeometryPath);
            geomSDK.Context.OutputDirectory = userGeometryPath;
            geomSDK.Context.LogFile = Path.Combine(GeometryLogPath, outputGuid + ".txt");
            geomSDK.Context.LogTarget = LogTarget.FILE;
            geomSDK.Context.RunInParallel = true;
            geomSDK.Context.STEPFlattenAssembly = GeometryConfiguration.IsFlatSTEPAssembly;
            geomSDK.Context.DisableATFMultithread = true;
            geomSDK.Context.LogLevel = Autodesk.GeometryUtilities.SDK.LogLevel.TRACE;

            // We accumulate all the geoms and mappings and return them back at the end of the method. To do this we need all of them in one collection
            List<IEnumerable<AssetInfo>> translatedGeometries = new List<IEnumerable<AssetInfo>>();
            var batchedAssetInfos = GetAssetInfoBatches(exchangeData);

            if (translateModelStep != null)
            {
                translateModelStep.SubSteps = batchedAssetInfos.Count();
            }
            foreach (var assetInfos in batchedAssetInfos)
            {
                try
                {
                    var translatedBatchedGeometry = GeometriesToInternal(geomSDK, assetInfos, cancellationToken);

                    translatedGeometries.Add(translatedBatchedGeometry);
                    translateModelStep?.UpdateProgress();
                }
                catch (Exception)
                {
                    await GetAPI().DiscardFulfillmentAsync(exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, fulfillmentId, cancellationToken).ConfigureAwait(false);
                    throw;
                }
                // Update geometries with specialized mesh data.
                foreach (var assetInfo in assetInfos)
                {
                    if (assetInfo.Geometry is not Mesh mesh) continue;
                    // Initialize and populate specialized mesh structures.
                    IdSetSet polyStyleSetSet = new IdSetSet();
                    MapField<ulong, ulong> polyStyleMap = new MapField<ulong, ulong>();
                    List<StyleInfo> styleList = new List<StyleInfo>();
                    MeshUtils.GetStylesAndIndexMapping(assetInfo.Geometry as Mesh, styleList, polyStyleSetSet, polyStyleMap);
                    assetInfo.Styles = styleList;
                    assetInfo.PolygonStyleIndex = polyStyleMap;
                    assetInfo.PolygonStySetSet = polyStyleSetSet;
                }
            }

            Insights.Metrics.StopTracking("GetAllAssetInfosWithTranslatedGeometryPath");

            // Since we are now translating in batches, we need to concatenate all the results - this includes the monolith.
            // Then flatten it.
            translateModelStep?.MarkAsComplete();
            return translatedGeometries.SelectMany(result => result);
        }
        
        internal async Task PollForFulfillment(DataExchangeIdentifier exchangeIdentifier, string fulfillmentId )
        {
            var fulfillmentResponse = await GetAPI().GetFulfillmentAsync(exchangeIdentifier.CollectionId,
                                                                         exchangeIdentifier.ExchangeId,
                                                                         fulfillmentId).ConfigureAwait(false);
            fulfillmentStatus = fulfillmentResponse;

            if (fulfillmentStatus.Status == "INITIAL" || fulfillmentStatus.Status == "IN_PROGRESS")
            {
                await Task.Delay(500).ConfigureAwait(false);
                await PollForFulfillment(exchangeIdentifier, fulfillmentId).ConfigureAwait(false);
            }
            else if (fulfillmentStatus.Status is "FINISHED" or "FAILED")
            {
                if (fulfillmentStatus.Errors == null && fulfillmentStatus.Status == "FINISHED")
                {
                    return;
                }
                
                var sb = new StringBuilder($"An error occurred while saving data for the exchange: " + exchangeIdentifier.ExchangeId + ", fulfillment: " + fulfillmentId);
                if (fulfillmentStatus.Errors != null)
                {
                    foreach (var fulfillmentError in fulfillmentStatus.Errors)
                    {
                        sb.AppendLine($"Error: {fulfillmentError.Detail} code: {fulfillmentError.Code}, id: {fulfillmentError.Id}, status: {fulfillmentError.Status}");
                    }
                }
                
                throw new DataSyncException(sb.ToString());
            }
        }

        

        /// <summary>
        /// This method is used to Get Element Data Model update from A360 cloud with given Exchange Identifier.
        /// If cache exist it will Get which has same Exchange Identifier.
        /// If cache not found it will call a 360 to get corresponding Exchange data.
        /// </summary>
        /// <param name="dataExchangeIdentifier">Exchange Identifier</param>
        /// <param name="cancellationToken">The token that can be canceled if need to cancel an ongoing operation</param>
        /// <returns>Element Data Model which contains root asset and other information to identify its hierarchy</returns>
        public async Task<Models.IResponse<ElementDataModel>> GetElementDataModelAsync(DataExchangeIdentifier dataExchangeIdentifier,
            CancellationToken cancellationToken = default)
        {
            return await Models.Response.Try(async () => (await GetElementDataModelAsyncInternal(dataExchangeIdentifier,null,null,cancellationToken).ConfigureAwait(false)))
                                            .ConfigureAwait(false);
        }

        /// <summary>
        /// This method is used to Get Element Data Model update from A360 cloud with given Exchange Identifier.
        /// If cache not found it will call a 360 to get latest changes from given revision.
        /// </summary>
        /// <param name="exchangeIdentifier">Exchange Identifier</param>
        /// <param name="fromRevision">From Revision Date in which changes need to find</param>
        /// <param name="cancellationToken">The token that can be canceled if need to cancel an ongoing operation</param>
        /// <returns>Element Data Model which contains root asset and other information to identify its hierarchy</returns>
        public async Task<Models.IResponse<ElementDataModel>> GetElementDataModelAsync(DataExchangeIdentifier exchangeIdentifier,
            string fromRevision,
            CancellationToken cancellationToken = default)
        {
            return await Models.Response.Try(async () => (await GetElementDataModelAsyncInternal(exchangeIdentifier, fromRevision, null,
                                                        cancellationToken).ConfigureAwait(false)))
                                        .ConfigureAwait(false);
        }

        /// <summary>
        /// This method is used to Get Element Data Model update from A360 cloud with given Exchange Identifier, it will cache Result.
        /// If cache not found it will call a 360 to get changes between given revision and end revision.
        /// </summary>
        /// <param name="exchangeIdentifier">Exchange Identifier</param>
        /// <param name="fromRevision">From Revision Date in which changes need to find</param>
        /// <param name="toRevision">End Revision Date to find changes</param>
        /// <param name="cancellationToken">The token that can be canceled if need to cancel an ongoing operation</param>
        /// <returns>Element Data Model which contains root asset and other information to identify its hierarchy</returns>
        public async Task<Models.IResponse<ElementDataModel>> GetElementDataModelAsync(DataExchangeIdentifier exchangeIdentifier,
                                              string fromRevision, string toRevision,
                                              CancellationToken cancellationToken = default)
        {
            return await Models.Response.Try(async () => (await GetElementDataModelAsyncInternal(exchangeIdentifier, fromRevision, toRevision,
                                                        cancellationToken).ConfigureAwait(false)))
                                        .ConfigureAwait(false);
        }
        
        
        private async Task<ElementDataModel> GetElementDataModelAsyncInternal(DataExchangeIdentifier exchangeIdentifier,
            string fromRevision,
            string toRevision,
            CancellationToken cancellationToken = default)
        {
            try
            {
                QueryFilter queryFilter = null;

                if (!string.IsNullOrEmpty(fromRevision))
                {
                    queryFilter = new QueryFilter();
                    queryFilter.Filters = new Dictionary<string, string>();
                    queryFilter.Filters.Add("exchange.snapshot.fromRevision", fromRevision);
                }

                if (!string.IsNullOrEmpty(toRevision))
                {
                    if (queryFilter == null)
                    {
                        queryFilter = new QueryFilter();
                        queryFilter.Filters = new Dictionary<string, string>();
                    }

                    queryFilter.Filters.Add("exchange.snapshot.toRevision", toRevision);
                }

                var exchangeData = await GetExchangeDataAsync(exchangeIdentifier, cancellationToken, queryFilter);

                if (exchangeData is null)
                    return null;
                LogElementCounts(exchangeIdentifier.ExchangeId,exchangeData);
                return ElementDataModel.Create(this, exchangeData);
            }
            catch (Exception e)
            {
                Insights.SessionManager.SessionManager.GetInstance().SetCurrentSessionAsFailed(e);
                Logging.logger?.Error(e);
                if (e is Autodesk.DataExchange.OpenAPI.ApiException ex)
                {
                    throw CustomAPIException(ex);
                }
                throw;
            }
        }

        private async Task AppendAssetsFromAssetSyncAPI(string collectionID,
                                                   string exchangeID,
                                                   string filters,
                                                   string cursor,
                                                   List<AssetResponse> target,
                                                   CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                await throttler.WaitAsync().ConfigureAwait(false);

                var assetsResponse = await GetAPI().GetAssetsAsync(collectionID, exchangeID, filters, null, cursor, null, null).ConfigureAwait(false);
                lock (target)
                {
                    target.AddRange(assetsResponse.Results);
                }
                cursor = assetsResponse.Pagination.Cursor;
            }
            finally
            {
                throttler.Release();
            }
            
            if (!string.IsNullOrEmpty(cursor))
            {
                //Recursively call the asset loader for pagination result with after attribute
                await AppendAssetsFromAssetSyncAPI(collectionID, exchangeID, filters, cursor, target, cancellationToken).ConfigureAwait(false);
            }
        }

        private async Task AppendRelationshipsFromRelationshipSyncAPI(string collectionID,
                                                   string exchangeID,
                                                   string filters,
                                                   string cursor,
                                                   CancellationToken cancellationToken,
                                                   List<RelationshipResponse> target = null)
        {
            cancellationToken.ThrowIfCancellationRequested();
            
            try
            {
                await throttler.WaitAsync().ConfigureAwait(false);
                var relationshipResponse = await GetAPI().GetRelationshipsAsync(collectionID, exchangeID, filters, cursor, null, null).ConfigureAwait(false);
                lock (target)
                {
                    target.AddRange(relationshipResponse.Results);
                }
                cursor = relationshipResponse.Pagination.Cursor;
            }
            finally
            {
                throttler.Release();
            }

            if (!string.IsNullOrEmpty(cursor))
            {
                //Recursively call the Relationship loader for pagination result with after attribute
                await AppendRelationshipsFromRelationshipSyncAPI(collectionID, exchangeID, filters, cursor, cancellationToken, target).ConfigureAwait(false);
            }
        }
        
        private async Task<string> GetAssetsParallel(List<Task> parallelSyncRequests, 
                                                     List<AssetResponse> assetResponses, 
                                                     string collectionId, 
                                                     string exchangeId, 
                                                     string filters, 
                                                     string cursor = null, 
                                                     int? limit = null,
                                                     CancellationToken cancellationToken = default)
        {
            string rootAssetId = string.Empty;
            var exchSyncURLResponse = await GetAPI().GetAssetSyncUrlsAsync(collectionId, exchangeId, filters, cursor, limit).ConfigureAwait(false);
            
            Insights.Metrics.IncrementCounter("NumberofConcurrentAssetSyncBranches", exchSyncURLResponse.Results.Count);
            
            foreach (var result in exchSyncURLResponse.Results)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Add in parallel the sync urls
                var nextCursor = HttpUtility.ParseQueryString(new Uri(result.Url).Query).Get("cursor");
                parallelSyncRequests.Add(AppendAssetsFromAssetSyncAPI(collectionId, exchangeId, filters, nextCursor, assetResponses, cancellationToken));
            }

            if (!string.IsNullOrEmpty(exchSyncURLResponse.Root) && string.IsNullOrEmpty(rootAssetId))
            {
                rootAssetId = exchSyncURLResponse.Root;
            }

            if (!string.IsNullOrEmpty(exchSyncURLResponse.Pagination.Cursor))
            {
                var response = await GetAssetsParallel(parallelSyncRequests,
                    assetResponses,
                    collectionId,
                    exchangeId,
                    filters,
                    exchSyncURLResponse.Pagination.Cursor,
                    limit,
                    cancellationToken).ConfigureAwait(false);

                if(!string.IsNullOrEmpty(response))
                    return response;
            }
            //Once we finished post process to avoid override data set the Root Asset ID only if root asset Id exist.
            if (string.IsNullOrEmpty(rootAssetId))
            {
                return string.Empty;
            }
            
            return rootAssetId;
        }
        
        private async Task GetRelationshipsParallel(List<Task> parallelSyncRequests, 
            List<RelationshipResponse> relResponses, 
            string collectionId, 
            string exchangeId, 
            string filters, 
            string cursor = null,
            int? limit = null,
            CancellationToken cancellationToken = default)
        {
            var exchSyncURLResponse = await GetAPI().GetRelationshipSyncUrlsAsync(collectionId, exchangeId, filters, cursor, limit).ConfigureAwait(false);
            Insights.Metrics.IncrementCounter("NumberofConcurrentRelSyncBranches", exchSyncURLResponse.Results.Count);
            foreach (var result in exchSyncURLResponse.Results)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Add in parallel the sync urls
                var nextCursor = HttpUtility.ParseQueryString(new Uri(result.Url).Query).Get("cursor");
                parallelSyncRequests.Add(AppendRelationshipsFromRelationshipSyncAPI(collectionId, exchangeId, filters, nextCursor, cancellationToken,  relResponses));
            }

            if (!string.IsNullOrEmpty(exchSyncURLResponse.Pagination.Cursor))
            {
                await GetRelationshipsParallel(parallelSyncRequests,
                    relResponses,
                    collectionId,
                    exchangeId,
                    filters,
                    exchSyncURLResponse.Pagination.Cursor,
                    limit,
                    cancellationToken).ConfigureAwait(false);
            }
        }
        
        private async Task<ExchangeData> GetExchangeDataAsync(DataExchangeIdentifier exchangeIdentifier,
            CancellationToken cancellationToken, QueryFilter filters = null, string cursor = null, int? limit = null,  
            string sort = null
            )
        {
            try
            {
                if (exchangeIdentifier == null)
                {
                    throw new ArgumentNullException(nameof(DataExchangeIdentifier));
                }

                exchangeIdentifier.Validate();

                ExchangeData exchangeData = null;

                string latestExchangeSnapshotVersion = null;
                var exchangeContext = this.GetService<ExchangeContext>();
                exchangeContext.SetDataExchangeIdentifier(exchangeIdentifier);
                exchangeContext.SetWorkspaceGeometryPath(WorkSpaceUserGeometryPath);
                
                //try to get exchange from cache first
                try
                {
                    Insights.Metrics.StartTracking("GetExchangeFromCache");
                    exchangeData = this.Persistence.Get<ExchangeData>(exchangeIdentifier.ExchangeId, true);
                    Insights.Metrics.StopTracking("GetExchangeFromCache");
                    
                    if (exchangeData != null)
                    {
                        if (exchangeData.RootAsset is null)
                        {
                            Logging.logger?.Information($"Exchange data root asset is null", "GetExchangeDataAsync");
                            return null;
                        }
                        return await UpdateCachedExchangeToLatest(exchangeIdentifier, filters, exchangeData, cancellationToken);
                    }
                }
                catch (Exception e)
                {
                    if (e is OperationCanceledException) { throw; }
                    Logging.logger?.Warning($"Caught exception while attempting to retrieve from cache. Details -{e.ToString()}", "GetExchangeDataAsync");
                }

                if (exchangeData == null)
                {
                    exchangeData = new ExchangeData(ServiceProvider);
                }
               
                var assetResponses = new List<AssetResponse>();
                var relationshipResponses = new List<RelationshipResponse>();
                var rootAssetId = await GetAssetsAndRelationshipsAsync(exchangeIdentifier, filters, cursor, assetResponses, relationshipResponses, cancellationToken).ConfigureAwait(false);
                await ParseAssetsAndRelationships(exchangeData, assetResponses, relationshipResponses, cancellationToken);
                
                // Set up the Root asset
                if (!string.IsNullOrEmpty(rootAssetId))
                {
                    exchangeData.SetRootAsset(rootAssetId);
                }
                else
                {
                    return null;
                }
                
                // Set the data exchange identifier for the exchange
                exchangeData.ExchangeIdentifier = exchangeIdentifier;

                if(!string.IsNullOrEmpty(latestExchangeSnapshotVersion))
                {
                    exchangeData.RootAsset.SetRevision(latestExchangeSnapshotVersion);
                }

                CacheExchangeData(exchangeData, cancellationToken);
                totalRelationships = relationshipResponses.Count;
                cancellationToken.ThrowIfCancellationRequested();
                return exchangeData;
            }
            catch (Exception e)
            {
                Insights.SessionManager.SessionManager.GetInstance().SetCurrentSessionAsFailed(e);
                Logging.logger?.Error(e);
                if (e is Autodesk.DataExchange.OpenAPI.ApiException ex)
                {
                    throw CustomAPIException(ex);
                }
                throw;
            }
        }

        private async Task<ExchangeData> UpdateCachedExchangeToLatest(DataExchangeIdentifier exchangeIdentifier, QueryFilter filters, ExchangeData exchangeData, CancellationToken cancellationToken)
        {
            // make api call to get latest exchange version
            Insights.Metrics.StartTracking("GetExchangeRevisions");
            var response = await GetExchangeRevisionsAsync(exchangeIdentifier);
            var revisions = response.Value;
            Insights.Metrics.StopTracking("GetExchangeRevisions");
            string currentServerVersion = revisions.FirstOrDefault().Id;
            
            // if the revisions are the same = use current data, since there won't be any changes
            if(!string.IsNullOrEmpty(exchangeData.RootAsset.Revision) && exchangeData.RootAsset.Revision == currentServerVersion)
            {
                Logging.logger.Information("No changes found", "UpdateCachedExchangeToLatest");
                exchangeData.ExchangeIdentifier = exchangeIdentifier;
                return exchangeData;
            }

            string toRevision = filters?.Filters != null && filters.Filters.TryGetValue("exchange.snapshot.toRevision", out var filterToRevision) ? filterToRevision : null;
            
            // If cache did not contain exchange Identifier = set it up - Unnecessary since we do it before populating FDX
            if (exchangeData.ExchangeIdentifier == null)
            {
                exchangeData.ExchangeIdentifier = exchangeIdentifier;
            }
            
            // If the revisions are different = retrieve objects that have changed since the last version we have
            Insights.Metrics.StartTracking("GetExchangeUpdate");

            await RetrieveLatestExchangeDataAsync(exchangeData, cancellationToken, toRevision, exchangeData.RootAsset.Revision, ExecutionOrder.Sequential);

            Insights.Metrics.StopTracking("GetExchangeUpdate");
            return exchangeData;
        }
    }
        
        
}
