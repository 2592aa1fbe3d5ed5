/*
 * Imports an existing exchange into an Inventor document. LoadGeometryAsync hands off to
 * GetInventorDataUpdatesAsync, which branches on the document type. Assembly documents go through
 * the shared InventorAPIService with an updates query URI and the reference data already stored in
 * the document, and the result is kept in ConnectorInventorModel.AssemblyDocument. Part documents
 * download the whole exchange as STEP text and load it into the part. Each level logs a failure
 * and rethrows it, so the caller of LoadGeometryAsync receives the original exception.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Models;
using Inventor;
using static InventorConnector.StandardAddInServer;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static InventorConnector.CADFramework.Models.ExchangeReader;

namespace InventorConnector.ConnectorReadWriteModel
{
    internal class LoadIntoAssembly
    {
        /// <summary>
        /// To Load geometry into assembly
        /// </summary>
        /// <param name="exchangeItem">Exchange item object</param>
        /// <param name="document">Inventor document to load the exchange into</param>
        internal async Task LoadGeometryAsync(ExchangeItem exchangeItem, Document document)
        {
            try
            {
                await GetInventorDataUpdatesAsync(exchangeItem, document);
            }
            catch (Exception ex)
            {
                // Only the message is logged here; the inner methods already logged the full
                // exception text before rethrowing.
                Logger.Error($"Error in loading the geometry: {ex.Message}", nameof(LoadGeometryAsync));
                throw;
            }

        }

        internal async Task<bool> GetInventorDataUpdatesAsync(ExchangeItem exchangeItem, Document document)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Cleared up front so that after a part load, an unsupported document or a failure,
            // AssemblyDocument does not keep the result of an earlier assembly load.
            ConnectorInventorModel.AssemblyDocument = null;
            try
            {
                // Example: FileURN "urn:abc" gives FdxAPIBaseURL +
                // "/v1/exchanges?filters=attribute.exchangeFileUrn==urn:abc".
                string updatesUri = ConnectorInventorModel.FdxAPIBaseURL + "/v1/exchanges?filters=attribute" +
                    ".exchangeFileUrn==" + exchangeItem.FileURN;
                // Read before branching so the assembly path receives the reference data already
                // present in the document for this file URN.
                var forgeReferenceData = ReadExistingExchangeInDocument(document, exchangeItem.FileURN);
                try
                {
                    if ((document != null) && (document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject))
                    {
                        ConnectorInventorModel.AssemblyDocument = ConnectorInventorModel.InventorAPIService.GetInventorDataUpdatesAssembly
                            (ConnectorInventorModel.InventorApp, document, exchangeItem.FileURN, forgeReferenceData, updatesUri);
                    }
                    else if ((document != null) && (document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject))
                    {
                        await LoadExchange_PartAsync(exchangeItem, document);
                    }

                    // Also reached for a null document or one that is neither an assembly nor a
                    // part, so true only means no exception was thrown.
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Error("Error occurred while importing the exchange. Details - " + ex.ToString(), nameof(GetInventorDataUpdatesAsync));
                    throw;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while importing the exchange. Details - " + ex.ToString(), nameof(GetInventorDataUpdatesAsync));
                throw;
            }
        }

        internal async Task LoadExchange_PartAsync(ExchangeItem exchangeItem, Document document)
        {
            try
            {
                await LoadExchangeIntoPartAsync(document, exchangeItem);
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while importing the exchange into part. Details - " + ex.Message, nameof(LoadExchange_PartAsync));
                throw;
            }
        }

        /// <summary>
        /// Loads geometry (STEP) from an existing exchange into a native part document.
        /// </summary>
        /// <param name="partDocument">The Inventor part document to load STEP data into.</param>
        /// <param name="exchangeItem">The exchange item metadata describing the exchange identifiers.</param>
        private async Task LoadExchangeIntoPartAsync(Document partDocument, ExchangeItem exchangeItem)
        {
            try
            {
                // The download call takes the exchange's collection, exchange and hub identifiers
                // rather than the file URN used on the assembly path.
                var exchangeIdentifier = new DataExchangeIdentifier
                {
                    CollectionId = exchangeItem.ContainerID,
                    ExchangeId = exchangeItem.ExchangeID,
                    HubId = exchangeItem.HubId
                };

                const string metricKey = "Start: LoadExchangeIntoPartAsync:DownloadCompleteExchangeAsSTEP";
                // StopTracking sits in finally so the metric is closed even when the download
                // throws.
                Metrics.StartTracking(metricKey);
                IResponse<string> stepResponse;
                try
                {
                    // Task.Run moves the synchronous download off the calling thread while this
                    // method awaits it.
                    stepResponse = await Task.Run(() =>
                        ConnectorInventorModel.GetClient.DownloadCompleteExchangeAsSTEP(exchangeIdentifier));
                }
                finally { Metrics.StopTracking(metricKey); }

                // An empty STEP string is treated the same as a failed response, since there is
                // nothing to load.
                if (stepResponse.IsFailed || string.IsNullOrEmpty(stepResponse.ValueOrDefault))
                {
                    Logger.Error(
                        $"STEP download failed for exchange {exchangeItem.ExchangeID}: {string.Join("; ", stepResponse.Errors)}",
                        nameof(LoadExchangeIntoPartAsync));
                    // This message is meant for the user; the detailed response errors, joined
                    // with "; ", went to the log above.
                    throw new GeometryDownloadException(
                        "Could not download the geometry for this exchange. Please check your network connection and try loading it again.");
                }
                // Value is read only after the checks above guarantee a successful, non-empty
                // response.
                CADFramework.Models.InventorApiService.LoadIntoPart(partDocument, stepResponse.Value);
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in loading geometry in part document: {ex.Message}", nameof(LoadExchangeIntoPartAsync));
                throw;
            }
        }
    }
}
