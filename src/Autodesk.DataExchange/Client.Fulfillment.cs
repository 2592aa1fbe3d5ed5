/*
 * Translates geometry between an internal format and geometry files through a geometry SDK, and
 * drives the server-side fulfillment that publishes exchange data. A fulfillment id comes from
 * StartFulfillmentAsync or CreateFulfillmentAsync. SyncExchangeDataAsyncInternal then translates
 * and uploads geometry, builds one sync request from the exchange data, splits it into batches and
 * sends them concurrently with retries under the shared throttler. CompleteFulfillmentAsync
 * finishes the fulfillment, polls it, stamps the new revision onto the exchange data and caches it
 * in the background. The file also reads the client id from the JWT auth token and links render
 * styles to geometry assets, reusing render style assets by id and avoiding duplicate links.
 */
using Autodesk.DataExchange.ClientServices;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Extensions;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using Autodesk.GeometryUtilities.MeshAPI;
using Autodesk.GeometryUtilities.SDK;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.DataExchange
{
    public partial class Client : IClient, IApiContext
    {
        #region Private implementation of File/Geometry translation

        /// <summary>
        /// Convert geometry files from internal format to appropriate geometry format.
        /// </summary>
        /// <param name="geomSDK">GUSDK to be used to convert the availble geometry files</param>
        /// <param name="assetInfos">List of asset info from exchange that contains list of available geometry for conversion</param>
        /// <param name="cancellationToken">Cancelation Token</param>
        private IEnumerable<AssetInfo> InternalToGeometries(IGeometrySDK geomSDK, List<AssetInfo> assetInfos, CancellationToken cancellationToken)
        {
            // The input count is captured before the SDK call so the number of translated assets
            // can be checked against it below.
            int assetInfoCount = assetInfos.Count;
            cancellationToken.ThrowIfCancellationRequested();

            try
            {
                Insights.Metrics.StartTracking("GUSDK:InternalToGeometries");
                // Cancelling the token during translation asks the SDK to stop. The registration
                // is disposed straight after the call, so a later cancel no longer reaches the SDK
                // once translation has returned.
                CancellationTokenRegistration registration = cancellationToken.Register(() =>
                {
                    geomSDK?.CancelTranslation();
                });
                IEnumerable<AssetInfo> assetInfosReturn = geomSDK.InternalToGeometries(assetInfos);
                registration.Dispose();
                Insights.Metrics.StopTracking("GUSDK:InternalToGeometries");
                // A null or empty result is treated as a total failure and gets its own message,
                // separate from the partial mismatch below. For example, 5 inputs and 3 outputs
                // fail the count check with "Input asset count = 5 and Output asset count = 3".
                if (assetInfosReturn == null || !assetInfosReturn.Any())
                {
                    Logging.logger?.Error("GUSDK's InternalToGeometries failed to translate any files.", "InternalToGeometries");
                    throw new GeometryTranslationException("GUSDK's InternalToGeometries failed to translate any files.");
                }
                var returnedCount = assetInfosReturn.Count();
                if (returnedCount != assetInfoCount)
                {
                    var errorMessage = $"GUSDK's InternalToGeometries has not converted the correct number of assets. " +
                        $"Input asset count = {assetInfoCount} and Output asset count = {returnedCount}";
                    Logging.logger?.Error(errorMessage, "InternalToGeometries");
                    throw new GeometryTranslationException(errorMessage);
                }

                cancellationToken.ThrowIfCancellationRequested();

                foreach (AssetInfo assetInfo in assetInfosReturn)
                {
                    {
                        // Mesh results are held in memory and have no output file to check. Only
                        // the first style colours the mesh, and only when it is marked Default.
                        // Any other geometry must exist as a file at OutputPath.
                        if (assetInfo.Geometry is Mesh mesh)
                        {
                            var firstStyle = assetInfo.Styles.FirstOrDefault();

                            // Set the mesh color
                            if (firstStyle != null && firstStyle.UsedFor == ColorSourceType.Default)
                            {
                                var color = firstStyle.DiffuseColor;
                                mesh.MeshColor = new Autodesk.GeometryUtilities.MeshAPI.Color(color.Red, color.Green, color.Blue, color.Alpha);
                            }
                        }
                        else if (!File.Exists(assetInfo.OutputPath))
                        {
                            string message = "Converted file does not exist in output folder for geometry asset with id " + assetInfo.Id + ".";
                            Logging.logger?.Error(message, "InternalToGeometries");
                            throw new GeometryTranslationException(message);
                        }
                    }
                }
                Logging.logger?.Information($"Original AssetInfo count = {assetInfoCount} and Output asset count = {returnedCount}", "InternalToGeometries");
                return assetInfosReturn;
            }
            catch (Exception e)
            {
                // Translation failures and cancellations pass through unchanged so callers can
                // tell them apart. Any other exception is logged and replaced with a
                // GeometryTranslationException.
                if (e is GeometryTranslationException
                    || e is OperationCanceledException)
                {
                    throw;
                }
                Logging.logger.Error(e);
                throw new GeometryTranslationException("An exception occured while translating geometry", e.InnerException);
            }
        }

        /// <summary>
        /// Find all geometries in the exchange and trigger the upload of converted geometry files
        /// </summary>
        /// <param name="geomSDK">GUSDK's crucial dependancy on conversions</param>
        /// <param name="assetInfos">Data structure where we collect all inputs that must be passed to the upload layer</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns></returns>
        internal virtual IEnumerable<AssetInfo> GeometriesToInternal(IGeometrySDK geomSDK, List<AssetInfo> assetInfos, CancellationToken cancellationToken)
        {
            try
            {
                // Cancelling the token calls CancelTranslation on the GeometrySDK member so a
                // running translation can stop.
                cancellationToken.Register(() =>
                {
                    GeometrySDK.CancelTranslation();
                });
                cancellationToken.ThrowIfCancellationRequested();
                Insights.Metrics.StartTracking("GUSDK:GeometriesToInternal");
               var retAssetInfos = geomSDK.GeometriesToInternal(assetInfos);
                cancellationToken.ThrowIfCancellationRequested();

                if (retAssetInfos == null)
                {
                    throw new GeometryTranslationException("Geometry Translation failed. Output AssetInfo is null.");
                }

                // Every input asset must come back from the SDK. For example, 4 in and 3 out
                // throws with both counts in the message.
                if (retAssetInfos.Count() != assetInfos.Count())
                {
                    throw new GeometryTranslationException($"Output AssetInfo count {retAssetInfos.Count()} is not equal to Input AssetInfo count {assetInfos.Count()}.");
                }

                // Each translated asset must have produced its file. The token is checked for each
                // asset, so a cancel stops the check loop early.
                foreach (AssetInfo assetInfo in retAssetInfos)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (!File.Exists(assetInfo.OutputPath))
                    {
                        throw new GeometryTranslationException("Translated file does not exist in output folder for asset " + assetInfo.Id + ".");
                    }
                }
                Insights.Metrics.StopTracking("GUSDK:GeometriesToInternal");
                return retAssetInfos;
            }
            catch (GeometryTranslationException)
            {
                throw;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logging.logger?.Error("GeometriesToInternal: " + e.Message + " " + e.StackTrace, "GeometriesToInternal");
                throw new GeometryTranslationException("An exception occured while translating geometry files", e.InnerException);
            }
        }
        #endregion

        #region Private implementation of Exchange/Fulfillment
        /// <summary>
        /// Any ExecutionOrder other than AtOnce is sent as Deferred. The returned id is the
        /// fulfillment id that the get, finish, sync and discard calls take.
        /// </summary>
        internal async Task<string> StartFulfillmentAsync(DataExchangeIdentifier exchangeIdentifier,
            ExecutionOrder executionOrder = Core.Enums.ExecutionOrder.Deferred)
        {
            try
            {
                if (exchangeIdentifier == null)
                {
                    throw new ArgumentNullException(nameof(exchangeIdentifier));
                }

                var fulfillmentRequest = new FulfillmentRequest();
                if (executionOrder == Core.Enums.ExecutionOrder.AtOnce)
                {
                    fulfillmentRequest.ExecutionOrder = FulfillmentRequestExecutionOrder.AtOnce;
                }
                else
                {
                    fulfillmentRequest.ExecutionOrder = FulfillmentRequestExecutionOrder.Deferred;
                }

                var response = await GetAPI()
                    .StartFulfillmentAsync(exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, fulfillmentRequest)
                    .ConfigureAwait(false);

                return response.Id;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <summary>
        /// An empty fulfillment id is rejected like a null one, with ArgumentNullException. Every
        /// exception, including these argument errors, is logged and rethrown.
        /// </summary>
        internal async Task<FulfillmentResponse> GetFulfillmentAsync(DataExchangeIdentifier exchangeIdentifier, string fulfillmentId)
        {
            try
            {
                if (exchangeIdentifier == null)
                {
                    throw new ArgumentNullException(nameof(exchangeIdentifier));
                }
                if (string.IsNullOrEmpty(fulfillmentId))
                {
                    throw new ArgumentNullException(nameof(fulfillmentId));
                }

                var response = new FulfillmentResponse(await GetAPI()
                    .GetFulfillmentAsync(exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, fulfillmentId)
                    .ConfigureAwait(false));

                return response;
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Closes the fulfillment on the server after the same argument checks as
        /// GetFulfillmentAsync. Errors are logged and rethrown.
        /// </summary>
        internal async Task FinishFulfillmentAsync(DataExchangeIdentifier exchangeIdentifier, string fulfillmentId)
        {
            try
            {
                if (exchangeIdentifier == null)
                {
                    throw new ArgumentNullException(nameof(exchangeIdentifier));
                }
                if (string.IsNullOrEmpty(fulfillmentId))
                {
                    throw new ArgumentNullException(nameof(fulfillmentId));
                }

                await GetAPI()
                    .FinishFulfillmentAsync(exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, fulfillmentId)
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logging.logger?.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Each batch gets up to 4 attempts. Every attempt first takes a slot from the shared
        /// throttler, which bounds how many sync calls run at once across all batches. The finally
        /// block releases the slot after every attempt, so a retry queues again behind other
        /// batches. Trace: a first failure logs "Tries left: 3", and the fourth failure reaches 0
        /// and rethrows. Cancellation is never retried. The GUID only ties together the log lines
        /// of one batch.
        /// </summary>
        private async Task MakeSyncRequestWithRetries(
            DataExchangeIdentifier exchangeIdentifier,
            string fulfillmentId,
            FulfillmentSyncRequest individualFulfillmentRequest, CancellationToken cancellationToken)
        {
			int remainingTries = 4;
			string syncReqIdentifier = Guid.NewGuid().ToString();
			while (remainingTries > 0)
            {
                try
                {
                    await throttler.WaitAsync().ConfigureAwait(false);
					cancellationToken.ThrowIfCancellationRequested();
					await GetAPI().PublishSyncDataAsync(exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, fulfillmentId,
                        individualFulfillmentRequest, cancellationToken).ConfigureAwait(false);
					// Success sets the counter to zero, which ends the loop.
					remainingTries = 0;
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    remainingTries--;
                    Logging.logger.Error("Sync exchange data call " + syncReqIdentifier + " has FAILED. Tries left: " + remainingTries, "MakeSyncRequestWithRetries");
                    Logging.logger.Error(e);
					if (remainingTries <= 0)
                    {
						throw;
					}
                }
                finally
                {
                    throttler.Release();
                }
            }
        }

        /// <summary>
        /// Always uses deferred execution. Any exception from the managed fulfillment is captured
        /// by Response.Try instead of thrown, and success yields true.
        /// </summary>
        public async Task<IResponse<bool>> SyncExchangeDataAsync(
                DataExchangeIdentifier dataExchangeIdentifier,
                ElementDataModel elementDataModel,
                CancellationToken cancellationToken = default)
        {
            return await Response.Try(async () =>
            {
                await SyncExchangeDataWithManagedFulfillmentAsync(
                        dataExchangeIdentifier,
                        elementDataModel.ExchangeData,
                        ExecutionOrder.Deferred,
                        cancellationToken).ConfigureAwait(false);

                return true;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Does the same mapping as StartFulfillmentAsync, but skips the null check and adds a
        /// cancellation check just before the request. Callers must pass a non-null identifier.
        /// </summary>
        private async Task<string> CreateFulfillmentAsync(DataExchangeIdentifier exchangeIdentifier, ExecutionOrder executionOrder, CancellationToken cancellationToken= default)
        {
            var fulfillmentRequest = new FulfillmentRequest();
            if (executionOrder == Core.Enums.ExecutionOrder.AtOnce)
            {
                fulfillmentRequest.ExecutionOrder = FulfillmentRequestExecutionOrder.AtOnce;
            }
            else
            {
                fulfillmentRequest.ExecutionOrder = FulfillmentRequestExecutionOrder.Deferred;
            }
            cancellationToken.ThrowIfCancellationRequested();
            var response = await GetAPI()
                .StartFulfillmentAsync(exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, fulfillmentRequest)
                .ConfigureAwait(false);
            Logging.logger?.Debug(response, "UpdateExchangeData Start Fulfillment API Response");

            return response.Id;
        }

        /// <summary>
        /// The order matters. Geometry is translated and render styles are attached first, then the
        /// three upload kinds run one after another, and only then is the sync request built from
        /// exchangeData. An upload failure is logged and rethrown, so no sync batches are sent for
        /// this fulfillment.
        /// </summary>
        private async Task SyncExchangeDataAsyncInternal(
            DataExchangeIdentifier exchangeIdentifier,
            ExchangeData exchangeData,
            string fulfillmentId,
            CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var assetInfosWithTranslatedGeometryPath = await GetAllAssetInfosWithTranslatedGeometryPath(exchangeIdentifier, fulfillmentId, exchangeData, cancellationToken).ConfigureAwait(false);
            // Runs before the uploads and before the sync request is built from exchangeData at
            // the end of this method.
            AddRenderStyles(assetInfosWithTranslatedGeometryPath, exchangeData);

            try
            {
                await UploadGeometries(exchangeIdentifier, fulfillmentId, assetInfosWithTranslatedGeometryPath, exchangeData, cancellationToken).ConfigureAwait(false);

            }
            catch (GeometryUploadException ex)
            {
                Logging.logger.Error("UploadGeometries failed while syncing exchange data. Exception: " + ex.Message + ", Stacktrace: " + ex.StackTrace, "SyncExchangeDataAsyncInternal");
                throw;
            }

            try
            {
                await UploadCustomGeometries(exchangeIdentifier, fulfillmentId, exchangeData, cancellationToken).ConfigureAwait(false);

            }
            catch (GeometryUploadException ex)
            {
                Logging.logger.Error("Geometry upload failed while syncing exchange data. Exception: " + ex.Message + ", Stacktrace: " + ex.StackTrace, "SyncExchangeDataAsyncInternal");
                throw;
            }

            try
            {
                await UploadLargePrimitiveGeometries(exchangeIdentifier, fulfillmentId, exchangeData, cancellationToken).ConfigureAwait(false);

            }
            catch (GeometryUploadException ex)
            {
                Logging.logger.Error("LargePrimitive upload failed while syncing exchange data. Exception: " + ex.Message + ", Stacktrace: " + ex.StackTrace, "SyncExchangeDataAsyncInternal");
                throw;
            }

            cancellationToken.ThrowIfCancellationRequested();

            Insights.Metrics.StartTracking("SyncExchangeDataAsync.FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest");

            // A null details response or value yields a null schema namespace, which is passed on
            // to the request handler as it is.
            var exchangeDetails = await GetExchangeDetailsAsync(exchangeIdentifier).ConfigureAwait(false);
            var fulfillmentSyncRequest = await this.GetService<FulfillmentSyncRequestHandler>()
                .GetFulfillmentSyncRequest(exchangeDetails?.Value?.SchemaNamespace, exchangeData).ConfigureAwait(false);
            // totalRelationships is a field holding the sum of relationship inserts, modifies and
            // removes in the whole request. For example, 10 inserts, 2 modifies and 1 remove give
            // 13.
            totalRelationships = fulfillmentSyncRequest.Relationships.Insert.Count + fulfillmentSyncRequest.Relationships.Modify.Count + fulfillmentSyncRequest.Relationships.Remove.Count;

            Insights.Metrics.StopTracking("SyncExchangeDataAsync.FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest");
            Insights.Metrics.StartTracking("SyncExchangeDataAsync.PrepareBatchedSyncRequests");
            List<FulfillmentSyncRequest> batchedFulfillmentSyncRequests = GetBatchedFulfillmentSyncRequests(fulfillmentSyncRequest);
            Insights.Metrics.StopTracking("SyncExchangeDataAsync.PrepareBatchedSyncRequests");

            Insights.Metrics.StartTracking("SyncExchangeDataAsync.TriggerBatchedSyncRequests");
            var fulfillmentTasks = new List<Task>();
            // All batch tasks start at once without awaiting. Only the throttler inside
            // MakeSyncRequestWithRetries limits how many calls are in flight.
            foreach (var singleBatchedFulfillmentSyncRequest in batchedFulfillmentSyncRequests)
            {
                fulfillmentTasks.Add(
                    MakeSyncRequestWithRetries(exchangeIdentifier, fulfillmentId, singleBatchedFulfillmentSyncRequest, cancellationToken));
            }
            Insights.Metrics.StopTracking("SyncExchangeDataAsync.TriggerBatchedSyncRequests");

            Insights.Metrics.StartTracking("SyncExchangeDataAsync.WaitForAllSyncCalls");
            // Progress continuations are attached before the wait so they fire as each batch
            // finishes.
            SetUpProgressStepForFinalizeExchange(fulfillmentTasks);
            // WhenAll faults if any batch used up its retries or was cancelled. A single failed
            // batch therefore fails the whole sync.
            await Task.WhenAll(fulfillmentTasks).ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();
			Insights.Metrics.StopTracking("SyncExchangeDataAsync.WaitForAllSyncCalls");
        }

        /// <summary>
        /// Call this only after the sync batches have finished. It finishes the fulfillment, then
        /// polls, and then reads fulfillmentStatus.RevisionId, which it expects polling to have
        /// set.
        /// </summary>
        private async Task CompleteFulfillmentAsync(DataExchangeIdentifier exchangeIdentifier, ExchangeData exchangeData, string fulfillmentId)
        {
            Insights.Metrics.StartTracking("SyncExchangeDataAsync.FinishFulfillment");
            await GetAPI()
                .FinishFulfillmentAsync(exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId, fulfillmentId)
                .ConfigureAwait(false);
            Insights.Metrics.StopTracking("SyncExchangeDataAsync.FinishFulfillment");

            Insights.Metrics.StartTracking("SyncExchangeDataAsync.PollForFulfillment");
            await PollForFulfillment(exchangeIdentifier, fulfillmentId)
                .ConfigureAwait(false);
            Insights.Metrics.StopTracking("SyncExchangeDataAsync.PollForFulfillment");

            // Local change states are cleared and the root asset takes the new revision, so the
            // next sync starts from this published revision.
            exchangeData.ClearLocalStates(fulfillmentStatus.RevisionId);
            exchangeData.RootAsset.SetRevision(fulfillmentStatus.RevisionId);
            // do update only once during the first revision
            if (exchangeData.ExchangeIdentifier == null)
            {
                exchangeData.ExchangeIdentifier = exchangeIdentifier;
            }
            // The cache save runs in the background and is kept in taskSaveToCache instead of
            // being awaited. This method returns before the save finishes.
            taskSaveToCache = Task.Run(() =>
            {
                Insights.Metrics.StartTracking("SyncExchangeDataAsync.SaveToCache");
                Persistence.Add(exchangeIdentifier.ExchangeId, exchangeData, null, true);
                Persistence.Save();
                Insights.Metrics.StopTracking("SyncExchangeDataAsync.SaveToCache");
            });
        }

       

        /// <summary>
        /// Adds sub steps to FinalizeExchange progress step and subscribes to completion event of each sideCar or fullfilmentSyncRequest call. 
        /// </summary>
        /// <param name="fulfillmentTasks"></param>
        private void SetUpProgressStepForFinalizeExchange(List<Task> fulfillmentTasks)
        {
            // Without a FinalizeExchange step, no progress is reported for the batches.
            IProgressStep finalizeExchangeStep = ProgressStepsManager.GetProgressStep(ProgressStepId.FinalizeExchange);
            if (finalizeExchangeStep == null)
            {
                return;
            }
            //add sub step count equal to number of fulfillmentTasks + Start Fulfillment + Finish Fulfillment
            finalizeExchangeStep.SubSteps = fulfillmentTasks.Count + 2;

            // Only batches that run to completion advance progress, so failed or cancelled ones
            // leave the step short. For example, 4 batches give 6 sub steps, and these
            // continuations advance at most 4 of them.
            foreach (var fulfillmentTask in fulfillmentTasks)
            {
                fulfillmentTask.ContinueWith(t =>
                {
                    finalizeExchangeStep.UpdateProgress();
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        /// <summary>
        /// TotalElements counts instance assets. Geometry assets are counted per geometry type, and
        /// an asset without geometry falls under the empty-string key. For example, three geometry
        /// assets of one type and one without geometry give that type a count of 3 and the empty
        /// key a count of 1.
        /// </summary>
        private void LogElementCounts(string exchangeId, ExchangeData exchangeData)
        {
            Dictionary<string, int> counts = new Dictionary<string, int>();

            counts.Add("TotalElements", exchangeData.GetAssetsByType<InstanceAsset>().Count());

            foreach (GeometryAsset geoAsset in exchangeData.GetAssetsByType<GeometryAsset>())
            {
                string key = geoAsset.Geometry?.Geometry?.Type.ToString() ?? String.Empty;
                if (!counts.ContainsKey(key)) counts.Add(key, 0);
                counts[key]++;
            }

            SessionManager.GetInstance().SetCurrentSessionElementCounts(exchangeId, counts);
        }

        /// <summary>
        /// Does nothing when the id is null or empty, so it can be called even if no fulfillment
        /// was created.
        /// </summary>
        private async Task DiscardFulfillmentAsync(string fulfillmentId, string collectionId, string exchangeId)
        {
            if (!string.IsNullOrEmpty(fulfillmentId))
            {
                await GetAPI().DiscardFulfillmentAsync(
                    collectionId,
                    exchangeId,
                    fulfillmentId
                    ).ConfigureAwait(false);

            }
        }

        /// <summary>
        /// Reads the current auth token and extracts its client_id claim. The result is null
        /// whenever the token cannot be parsed.
        /// </summary>
        private string GetClientID()
        {
            string token = SDKOptions.AuthProvider.GetAuthToken(false);
            return GetClientIdFromToken(token);

        }

        /// <summary>
        /// Returns null if the token cannot be parsed or has no client_id claim.
        /// </summary>
        private string GetClientIdFromToken(string token)
        {
            var claims = ParseJwtClaims(token);
            return claims?.GetValue("client_id")?.ToString();
        }

        /// <summary>
        /// A JWT has three dot-separated parts, and the claims are in the middle one, encoded as
        /// base64url without padding. Any failure returns null instead of throwing. This covers a
        /// null token, the wrong number of parts, bad Base64 and bad JSON.
        /// </summary>
        private JObject ParseJwtClaims(string token)
        {
            try
            {
                var parts = token.Split('.');
                if (parts.Length != 3)
                {
                    return null;
                }

                string payload = parts[1];
                //Replace any '-' characters with '+' and any '_' characters with '/'. This handles URL-safe Base64 encoding.
                payload = payload.Replace('-', '+').Replace('_', '/');
                // Base64 needs a length that is a multiple of 4. For example, a 22-character
                // payload has remainder 2 and gets "==" to reach 24. Remainder 1 cannot be valid,
                // is left as it is, and makes the decode fail, which returns null.
                switch (payload.Length % 4)
                {
                    case 2:
                        payload += "==";
                        break;
                    case 3:
                        payload += "=";
                        break;
                    default:
                        break;
                }

                var byteArray = Convert.FromBase64String(payload);
                string jsonStr = System.Text.Encoding.UTF8.GetString(byteArray);
                return JObject.Parse(jsonStr);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Adds a new RenderStyleAsset to exchange Data from StyleInfo and adds a ReferenceRelationship between geomertyAsset and RenderStyleAsset
        /// </summary>
        /// <param name="exchangeData">Adds newly created renderStyle Asset to this object</param>
        /// <param name="geometryAsset">Is the parent Geometry Asset of the new renderStyleAsset</param>
        /// <param name="styleInfo">Source object from which new RenderStyleAsset is created</param>
        private void AddRenderStyle(ExchangeData exchangeData, GeometryAsset geometryAsset, StyleInfo styleInfo)
        {
            // The name follows the colour in alpha-red-green-blue order. For example, alpha 255,
            // red 10, green 20 and blue 30 give "Color255-10-20-30".
            string name = $"Color{styleInfo.DiffuseColor.Alpha}-{styleInfo.DiffuseColor.Red}-{styleInfo.DiffuseColor.Green}-{styleInfo.DiffuseColor.Blue}";
            // first check if RenderStyleAsset already exist in exchangeData
            RenderStyleAsset renderStyleAsset = exchangeData.GetAssetById(styleInfo.RenderStyleId) as RenderStyleAsset;
            if (renderStyleAsset == null)
            {
                // The new asset takes the style's RenderStyleId, so later styles with the same id
                // find and reuse it instead of adding a duplicate.
                renderStyleAsset = CreateNewRenderStyleAsset(styleInfo, name);
                renderStyleAsset.SetId(styleInfo.RenderStyleId);
                exchangeData.Add(renderStyleAsset);
            }
            else
            {
                // An existing asset with this id is updated from the style and name rather than
                // replaced.
                UpdateRenderStyleAsset(renderStyleAsset, styleInfo, name).ConfigureAwait(false);
            }
            //prevent the duplication of reference relationship
            if (!geometryAsset.GetChildrenByType<RenderStyleAsset>().Any(childAsset => childAsset.Id == renderStyleAsset.Id))
            {
                geometryAsset.AddChild(renderStyleAsset, new ReferenceRelationship());
            }
        }
        
        /// <summary>
        /// Attaches the render styles of an asset info to its geometry asset in the exchange data
        /// </summary>
        /// <param name="exchangeData">Exchange data that holds the geometry asset and receives the render style assets</param>
        /// <param name="assetInfo">Source of the geometry asset id and the styles to attach</param>
        private void AddRenderStyle(ExchangeData exchangeData, AssetInfo assetInfo)
        {
            // The geometry asset is found by the asset info's id.
            GeometryAsset geometryAsset = exchangeData.GetAssetById(assetInfo.Id) as GeometryAsset;

            // Styles are reduced to one per RenderStyleId, keeping the first. For example, styles
            // with ids A, A and B become the first A and B.
            var renderStyles = assetInfo
                ?.Styles
                ?.GroupBy(n => n.RenderStyleId)
                ?.Select(n => n.First());

            // The lock serializes changes to one geometry asset's children when several asset
            // infos are processed at once.
            lock (geometryAsset)
            {
                //Legacy render styles are typically directly attached to the geometry asset, while new render styles are assigned to render materials that 
                //are attached as children of the geometry asset. To preserve backwards compatibility we should favor the legacy render styles 
                //when they are attahced to the geometry asset when present.
                if (renderStyles != null && renderStyles.Any())
                {
                    //Legacy render styles - attach renderstyle as children to geometry asset
                    foreach (var style in renderStyles)
                    {
                        AddRenderStyle(exchangeData, geometryAsset, style);
                    }
                }
                else
                {
                    // A user-supplied render style keyed by the geometry asset's id is used only
                    // when the asset info carries no styles.
                    if (exchangeData.UserInputRenderStyleAssets != null && exchangeData.UserInputRenderStyleAssets.ContainsKey(geometryAsset.Id))
                    {
                        var renderStyle = exchangeData.UserInputRenderStyleAssets[geometryAsset.Id];

                        // This call may return null. In that case no link is added, but the entry
                        // is still removed below.
                        renderStyle = AddOrUpdateRenderStyleAssetInExchangeData(renderStyle, exchangeData);

                        if (renderStyle != null)
                        {
                            var existingAssociations = geometryAsset.GetChildrenByType<Autodesk.DataExchange.SchemaObjects.Assets.RenderStyleAsset>();

                            // The link is added only if the geometry asset has no render style
                            // child with that id yet.
                            if (!existingAssociations.Where(item => item.Id == renderStyle.Id).Any())
                            {
                                //Render Styles are expected to be direct children of the geometry asset
                                geometryAsset.AddChild(renderStyle, new Autodesk.DataExchange.SchemaObjects.Relationships.ReferenceRelationship());
                            }
                        }

                        exchangeData.UserInputRenderStyleAssets.Remove(geometryAsset.Id); // no longer needed
                    }
                }
            }
        }
        #endregion
    }
}
