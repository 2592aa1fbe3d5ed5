using System;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Authentication;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Extensions.Loader;
using Autodesk.DataExchange.Extensions.Logging.File;
using Autodesk.DataExchange.Extensions.Storage.File;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.Services;
using Autodesk.GeometryUtilities.SDK;
using Autodesk.Parameters;
using Google.Protobuf;
using System.IO.Compression;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Insights.SessionManager;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// Client to query and push data with an active connection to the Data Exchange service.
    /// </summary>
    public partial class Client : Interface.IClient, Interface.IApiContext
    {
        /// <summary>
        /// Synchronize an Exchange with the provided ExchangeData. The fulfillment needs to be handled separately.
        /// </summary>
        /// <param name="exchangeIdentifier"> The DataExchangeIdentifier.</param>
        /// <param name="exchangeData"> The ExchangeData to synchronize.</param>
        /// <param name="fulfillmentId"> The Fulfillment Id handled by an external Fulfillment Service.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> to observe.</param>
        /// <exception cref="DataSyncException">Thrown when parameter registration fails.</exception>
        internal async Task SyncExchangeDataAsync(DataExchangeIdentifier exchangeIdentifier, Models.ExchangeData exchangeData, string fulfillmentId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Tracking is stopped in the finally block, so the metric closes on success and on
            // every failure path.
            Insights.Metrics.StartTracking("SyncExchangeDataAsync.WithExternalFulfillment");
            
            // Log element counts for metrics
            LogElementCounts(exchangeIdentifier.ExchangeId, exchangeData);
            
            // Each failure path marks the session failed, logs, and discards the fulfillment
            // before rethrowing, so the externally handled fulfillment is not left open. The
            // discard is skipped when fulfillmentId is null or empty.
            try
            {
                await SyncExchangeDataAsyncInternal(exchangeIdentifier, exchangeData, fulfillmentId, cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException operationCancelled)
            {
                SessionManager.GetInstance().SetCurrentSessionAsFailed(operationCancelled);
                Logging.logger.Error(operationCancelled);

                // Discard the fulfillment on cancellation
                await DiscardFulfillmentAsync(fulfillmentId, exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId).ConfigureAwait(false);
                // A bare throw keeps the original exception type and stack, so callers still see
                // cancellation as OperationCanceledException.
                throw;
            }
            catch (ParameterRegistrationException paramEx)
            {
                SessionManager.GetInstance().SetCurrentSessionAsFailed(paramEx);
                Logging.logger.Error($"Parameter registration failed during exchange creation: {paramEx.Message}, Stacktrace: {paramEx.StackTrace}", nameof(SyncExchangeDataAsync));
                
                // Discard the fulfillment as registration failed
                await DiscardFulfillmentAsync(fulfillmentId, exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId).ConfigureAwait(false);
                // Only registration failures are wrapped, as the documented DataSyncException.
                // This catch must stay ahead of the general Exception catch, or it would never be
                // reached.
                throw new DataSyncException("Parameter registration failed.", paramEx);
            }
            catch (Exception ex)
            {
                SessionManager.GetInstance().SetCurrentSessionAsFailed(ex);
                Logging.logger.Error(ex);

                // Discard the fulfillment on generic exception
                await DiscardFulfillmentAsync(fulfillmentId, exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId).ConfigureAwait(false);
                throw;
            }
            finally
            {
                Insights.Metrics.StopTracking("SyncExchangeDataAsync.WithExternalFulfillment");
            }
        }
    }
}
