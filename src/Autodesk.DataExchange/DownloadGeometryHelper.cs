using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.Services;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// Downloads the binary of a binary asset once and keeps it in the workspace geometry cache of its exchange.
    /// </summary>
    internal class DownloadGeometryHelper
    {
        private readonly IApiContext apiContext;
        private readonly IGeometryCacheHelper geometryCacheHelper;

        public DownloadGeometryHelper(IApiContext apiContext, IGeometryCacheHelper geometryCacheHelper)
        {
            this.apiContext = apiContext;
            this.geometryCacheHelper = geometryCacheHelper;
        }

        /// <summary>
        /// Returns the cached binary of the binary asset the reference points at; downloads and caches it first when needed.
        /// </summary>
        /// <param name="exchangeIdentifier">Exchange of the binary asset</param>
        /// <param name="binaryReference">Reference to the binary asset</param>
        /// <param name="workSpaceUserGeometryPath">Workspace geometry folder of the user</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Path of the cached binary</returns>
        internal async Task<string> DownloadAndCacheBinaryForBinaryAsset(DataExchangeIdentifier exchangeIdentifier, BinaryReference binaryReference,
            string workSpaceUserGeometryPath, CancellationToken cancellationToken = default)
        {
            // Cancellation is checked before the cache lookup, so a cancelled call never returns a
            // cached path.
            cancellationToken.ThrowIfCancellationRequested();

            var cachedFilePath = geometryCacheHelper.GetBinaryFileForBinaryAsset(binaryReference.Id, workSpaceUserGeometryPath, exchangeIdentifier.ExchangeId);
            // A cache hit returns without any network call.
            if (!string.IsNullOrEmpty(cachedFilePath))
            {
                return cachedFilePath;
            }

            // A batch request carrying a single id is sent.
            var requestBody = new BinaryDownloadBatchRequest
            {
                Binaries = new List<BinaryDownloadRequestItem> { new BinaryDownloadRequestItem { Id = binaryReference.Id } }
            };
            var response = await apiContext.OpenAPIServices.GetBinaryAssetDownloadInfoAsync(exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId,
                requestBody, cancellationToken).ConfigureAwait(false);

            // The entry is matched by id, not by position. A missing response, list, entry or URL
            // all lead to GeometryDownloadException.
            var downloadUrl = response?.Binaries?.FirstOrDefault(binary => binary.Id == binaryReference.Id)?.DownloadUrl;
            if (string.IsNullOrEmpty(downloadUrl))
            {
                throw new GeometryDownloadException($"No download url was returned for the binary asset with id {binaryReference.Id}.");
            }

            // The download call below takes no token, so this is the last cancellation point
            // before the bytes are fetched.
            cancellationToken.ThrowIfCancellationRequested();
            var binary = await apiContext.OpenAPIServices.ExecuteAsyncReturnsBytes(new HttpRequestMessage(HttpMethod.Get, downloadUrl), downloadUrl).ConfigureAwait(false);

            // The file is saved under the workspace path plus the exchange id, named by the binary
            // id. These are the same path, id and exchange passed to the cache lookup above.
            return await geometryCacheHelper.SaveBinaryAsFileAsync(binary, Path.Combine(workSpaceUserGeometryPath, exchangeIdentifier.ExchangeId),
                binaryReference.Id, GeometryCacheHelperService.BinaryFileExtension, cancellationToken).ConfigureAwait(false);
        }
    }
}
