using System;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Authentication;
using Autodesk.DataExchange.Authentication.Models;
using Autodesk.DataExchange.Client.V2.GraphQl;
using Autodesk.DataExchange.Client.V2.GraphQl.Objects;
using Autodesk.DataExchange.Client.V2.GraphQl.Objects.Interfaces;
using Autodesk.DataExchange.Client.V2.GraphQl.Queries;
using Autodesk.DataExchange.Client.V2.Interfaces;
using Autodesk.DataExchange.Client.V2.Models;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Core.OperationTracking.Interface;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Extensions.Loader;
using Autodesk.DataExchange.Extensions.Logging.File;
using Autodesk.DataExchange.Extensions.Storage.File;
using Autodesk.DataExchange.FulfillmentProvider.BasicDesignDataProvider.CARContract;
using Autodesk.DataExchange.Instrumentation;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.Resiliency.Interface;
using Autodesk.DataExchange.Resiliency.Models;
using Autodesk.DataExchange.Services;
using Autodesk.DataExchange.Utils;
using Autodesk.DataExchange.V2.Enum;
using Autodesk.DataExchange.V2.GraphQl.Objects.Interfaces;
using Autodesk.DataExchange.V2.GraphQl.Queries;
using Autodesk.DataExchange.V2.Interfaces;
using Autodesk.DataExchange.V2.Models;
using Autodesk.DataExchange.V2.Services;
using Autodesk.DataExchange.V2.Util;
using Autodesk.GeometryUtilities.SDK;
using Autodesk.Parameters;
using Autodesk.ProductInformationLibrary;
using Exceptions.Client.Http;
using Google.Protobuf;
using HttpMethod = Autodesk.DataExchange.Core.Enums.HttpMethod;
using System.IO.Compression;
using Autodesk.DataExchange.FulfillmentProvider.BasicDesignDataProvider.Base;
using Autodesk.DataExchange.OpenAPI.Client;
using Autodesk.DataExchange.FulfillmentProvider.GeometryDataProvider.Base.BrepToB3dmTranslator.Interfaces;
using Autodesk.DataExchange.FulfillmentProvider.GeometryDataProvider.Base.GeometryToGltfTranslator.Interfaces;
using Autodesk.AutoCAD.Geometry;
using Autodesk.DataExchange.SchemaObjects.Connectors;
using Autodesk.DataExchange.SchemaObjects.Equipments;
using Autodesk.DataExchange.SchemaObjects.Outlets;
using Autodesk.DataExchange.SchemaObjects.Properties;
using Autodesk.DataExchange.SchemaObjects.Systems;
using Autodesk.DataExchange.SchemaObjects.Terminals;
using Autodesk.DataExchange.SchemaObjects.Properties.Configuration;
using SchemaObjectUtility = Autodesk.DataExchange.Services.SchemaObjectUtility;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Utils.Models;
using Autodesk.DataExchange.Metrics.Semantics;
using Parameter = Autodesk.DataExchange.Models.Parameter;
using PropertyParameter = Autodesk.DataExchange.SchemaObjects.Parameters.Parameter;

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
        public async Task SyncExchangeDataAsync(DataExchangeIdentifier exchangeIdentifier, Models.ExchangeData exchangeData, string fulfillmentId, CancellationToken cancellationToken = default(CancellationToken))
        {
            Insights.Metrics.StartTracking("SyncExchangeDataAsync.WithExternalFulfillment");
            
            // Log element counts for metrics
            LogElementCounts(exchangeIdentifier.ExchangeId, exchangeData);
            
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
                throw;
            }
            catch (ParameterRegistrationException paramEx)
            {
                SessionManager.GetInstance().SetCurrentSessionAsFailed(paramEx);
                Logging.logger.Error($"Parameter registration failed during exchange creation: {paramEx.Message}, Stacktrace: {paramEx.StackTrace}", nameof(SyncExchangeDataAsync));
                
                // Discard the fulfillment as registration failed
                await DiscardFulfillmentAsync(fulfillmentId, exchangeIdentifier.CollectionId, exchangeIdentifier.ExchangeId).ConfigureAwait(false);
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
