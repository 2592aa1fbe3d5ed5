using System.Net.Http.Headers;
using System.Collections.Concurrent;
using System.Text;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Extensions;
#if INTERNAL_BUILD
using Autodesk.DataExchange.Internal.Analytics;
#endif
#if INTERNAL_BUILD
using Autodesk.DataExchange.Internal.Metadata;
#endif
using Autodesk.DataExchange.Interface;
#if INTERNAL_BUILD
using Autodesk.DataExchange.Internal.Models;
using Autodesk.DataExchange.Internal.Utilities;
using Autodesk.DataExchange.Internal.Utilities.Helpers;
using Autodesk.DataExchange.Core.Metadata;
using Autodesk.DataExchange.Core.Utilities;
#else
using Autodesk.DataExchange.Insights.SessionManager;
#endif
using Autodesk.DataExchange.Converters;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.Resiliency;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.GeometryUtilities;
using Autodesk.GeometryUtilities.MeshAPI;
using Autodesk.GeometryUtilities.SDK;
using Google.Protobuf;
using Newtonsoft.Json;
using Autodesk.DataExchange.Resources;
using Autodesk.DataExchange.Schemas;
#if INTERNAL_BUILD
using Autodesk.DataExchange.PostProcessor;
#else
using Autodesk.DataExchange.Extensions.Loader;
#endif
using Autodesk.DataExchange.Core;
using StyleInfo = Autodesk.GeometryUtilities.SDK.StyleInfo;
#if INTERNAL_BUILD
using Autodesk.DataExchange.Internal.Commands;
#endif
using System.Diagnostics;

namespace Autodesk.DataExchange
{
    public partial class Client : IClient, IApiContext
    {
        internal Dictionary<string, string> GetHttpRequestMessageHeaders()
        {
            var requestMessageHeaderAndValues = new Dictionary<string, string>();
            requestMessageHeaderAndValues.Add("Authorization", "Bearer " + GetToken());
            var uaValue = GetUserAgentValue();
            if (!string.IsNullOrEmpty(uaValue))
            {
                requestMessageHeaderAndValues.Add("User-Agent", uaValue);
            }
            return requestMessageHeaderAndValues;
        }
        private Dictionary<string, string> GetHeadersWithRegion(string region)
        {
            var headersWithRegion = GetHttpRequestMessageHeaders();
            if (!string.IsNullOrEmpty(region))
            {
                headersWithRegion[regionString] = region;
            }
            return headersWithRegion;
        }

        /// <summary>
        ///     Constructs and retrieves the user agent value.
        /// This method concatenates various data: values such as the host application name, host application version,
        /// connector name, and connector version into a formatted string. The resulting string is
        /// to be used as the user agent value in HTTP requests.
        /// </summary>
        internal string GetUserAgentValue()
        {
            
            var uaValue = new StringBuilder();
            // append all the sdk options values in the format
            if(!string.IsNullOrEmpty(SDKOptions.HostApplicationName))
            {
                uaValue.Append($"AppName:{SDKOptions.HostApplicationName};");
            }
            if (!string.IsNullOrEmpty(SDKOptions.HostApplicationVersion))
            {
                uaValue.Append($"AppVersion:{SDKOptions.HostApplicationVersion};");
            }
            if (!string.IsNullOrEmpty(SDKOptions.ConnectorName))
            {
                uaValue.Append($"ConnectorName:{SDKOptions.ConnectorName};");
            }
            if (!string.IsNullOrEmpty(SDKOptions.ConnectorVersion))
            {
                uaValue.Append($"ConnectorVersion:{SDKOptions.ConnectorVersion}");
            }
            if (uaValue.Length>0)
            {
                uaValue.Insert(0, "(DxAnalytics;");
                uaValue.Append(")");
            }
            return uaValue.ToString();
        }
        private HttpClient GetResiliencyHttpClient()
        {
            HttpClient? httpClient ;
            if (isEnableHttpDebugLogging)
            {
                httpClient = new CustomHttpClient(HttpLogPath, Logging.logger.Information).GetInstance();
            }
            else
            {
                httpClient = new CustomHttpClient("", null).GetInstance();
            }
            httpClient.Timeout = TimeSpan.FromSeconds(300); // Overall timeout
            return httpClient;
        }

        internal async Task<IResponse<IEnumerable<string>>> GetExchangeCategoriesAsync(DataExchangeIdentifier dataExchangeIdentifier)
        {
            return await Response.Try(() =>
            {
                return GetExchangeCategoriesAsyncInternal(dataExchangeIdentifier);
            }).ConfigureAwait(false);
        }

        private async Task<IEnumerable<string>> GetExchangeCategoriesAsyncInternal(DataExchangeIdentifier exchangeIdentifier)
        {
            if (exchangeIdentifier == null)
            {
                throw new ArgumentNullException(nameof(exchangeIdentifier));
            }

            var filter = "asset.parameter.category==* and asset.parameter.family!=* and asset.parameter.type!=* and asset.type.name==autodesk.design:assets.group-1.0.0";

            #region Query assets
            var tasks = new List<Task>();
            var parallelAssetSyncRequests = new List<Task>();
            var assetResponses = new List<AssetResponse>();
            var getAssetsParallelTask = GetAssetsParallel(parallelAssetSyncRequests, assetResponses, exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, filter);
            tasks.Add(getAssetsParallelTask);
            #endregion

            await Task.WhenAll(tasks).ConfigureAwait(false);
            await getAssetsParallelTask.ConfigureAwait(false);

            await Task.WhenAll(parallelAssetSyncRequests).ConfigureAwait(false);

            var exchangeAssets = await GetService<AssetConverter>().ParseList(assetResponses);
            var categories = new List<string>();
            exchangeAssets.ForEach(asset =>
            {
                var groupAsset = asset as GroupAsset;
                if (groupAsset != null && string.Equals(groupAsset.Description, "Category"))
                {
                    var name = asset?.ObjectInfo?.Name;
                    if (!string.IsNullOrEmpty(name))
                    {
                        categories.Add(name);
                    }
                }
            });

            return categories;
        }

        #region IApiContext
        public static bool AssemblyResolve { get; set; } = true;
        IOpenAPIServices IApiContext.OpenAPIServices => GetAPI();
        string IApiContext.ExchangeAPIBaseURL => ExchangeAPIBaseURL;
        string IApiContext.Region => null;
        bool IApiContext.IsHttpDebugLoggingEnabled => isEnableHttpDebugLogging;
        string IApiContext.HttpLogPath => HttpLogPath;
        Dictionary<string, string> IApiContext.GetHttpRequestMessageHeaders() => GetHttpRequestMessageHeaders();
        HttpClient IApiContext.GetResiliencyHttpClient() => GetResiliencyHttpClient();
        string IApiContext.GetToken() => GetToken();
        string IApiContext.GetUserAgentValue() => GetUserAgentValue();
        #endregion

        private static IEnumerable<List<AssetInfo>> GetAssetInfoBatches(ExchangeData exchangeData)
        {
            var allAssetInfos = new List<AssetInfo>();
            if (exchangeData.UnsavedMeshGeometryMapping != null)
            {
                ConvertGeometryMappingsToAllAssetInfos(exchangeData.UnsavedMeshGeometryMapping);
            }
            if (exchangeData.UnsavedGeometryMapping != null)
            {
                ConvertGeometryMappingsToAllAssetInfos(exchangeData.UnsavedGeometryMapping);
            }
            if (exchangeData.UnsavedMeshObjectGeometryMapping != null)
            {
                ConvertGeometryMappingsToAllAssetInfos(exchangeData.UnsavedMeshObjectGeometryMapping);
            }

            var batch = new List<AssetInfo>();
            var batchSize = 5000;
            for (var index = 0; index < allAssetInfos.Count; index++)
            {
                batch.Add(allAssetInfos[index]);
                if ((index + 1) % batchSize == 0 || index == allAssetInfos.Count - 1)
                {
                    yield return batch;
                    batch.Clear();
                }
            }

            void ConvertGeometryMappingsToAllAssetInfos<T>(Dictionary<string, T> geometryMappings)
            {
                foreach (var mapping in geometryMappings)
                {
                    var assetGeometry = (GeometryAsset)exchangeData.GetAssetById(mapping.Key);
                    var assetInfo = new AssetInfo
                    {
                        Id = mapping.Key,
                        DisplayAngleUnits = assetGeometry.DisplayAngleUnit?.TypeId,
                        DisplayLengthUnits = assetGeometry.DisplayLengthUnit?.TypeId,
                        LengthUnits = assetGeometry.LengthUnit?.TypeId,
                    };
                    if (mapping.Value is string geometryPath)
                    {
                        assetInfo.Path = geometryPath;
                    }
                    else if (mapping.Value is Mesh meshGeometry)
                    {
                        assetInfo.Geometry = meshGeometry;
                    }
                    allAssetInfos.Add(assetInfo);
                }
            }
        }

        private async Task SyncExchangeDataWithManagedFulfillmentAsync(DataExchangeIdentifier exchangeIdentifier, ExchangeData exchangeData, ExecutionOrder executionOrder, CancellationToken cancellationToken)
        {
            Insights.Metrics.StartTracking("SyncExchangeDataAsync.WithManagedFulfillment", null);
            var fulfillmentId = string.Empty;
            try
            {
                LogElementCounts(exchangeIdentifier.ExchangeId, exchangeData);
                fulfillmentId = await CreateFulfillmentAsync(exchangeIdentifier, executionOrder, cancellationToken).ConfigureAwait(false);
                await SyncExchangeDataAsyncInternal(exchangeIdentifier, exchangeData, fulfillmentId, cancellationToken).ConfigureAwait(false);
                await CompleteFulfillmentAsync(exchangeIdentifier, exchangeData, fulfillmentId).ConfigureAwait(false);
            }
            catch (OperationCanceledException canceledException)
            {
                SessionManager.GetInstance().SetCurrentSessionAsFailed(canceledException);
                Logging.logger.Error(canceledException);
                await DiscardFulfillmentAsync(fulfillmentId, exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId).ConfigureAwait(false);
                throw;
            }
            catch (ParameterRegistrationException registrationException)
            {
                SessionManager.GetInstance().SetCurrentSessionAsFailed(registrationException);
                Logging.logger.Error("Parameter registration failed during exchange creation: " + registrationException.Message + ", Stacktrace: " + registrationException.StackTrace, "SyncExchangeDataAsync");
                await DiscardFulfillmentAsync(fulfillmentId, exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId).ConfigureAwait(false);
                throw new DataSyncException("Parameter registration failed.", registrationException);
            }
            catch (Exception exception)
            {
                SessionManager.GetInstance().SetCurrentSessionAsFailed(exception);
                Logging.logger.Error(exception);
                await DiscardFulfillmentAsync(fulfillmentId, exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId).ConfigureAwait(false);
                throw;
            }
            finally
            {
                Insights.Metrics.StopTracking("SyncExchangeDataAsync.WithManagedFulfillment", null);
            }
        }
    }
}
