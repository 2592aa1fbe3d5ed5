/*
 * Loads the geometry of a data exchange into an open Inventor document. LoadGeometry hands off to
 * GetInventorDataUpdates, which builds an exchange lookup URL from the item's file URN, reads any
 * exchange component already imported into the document, and then branches on document type.
 * Assemblies are updated through the shared Inventor API service, and the result is stored in
 * ConnectorInventorModel.AssemblyDocument. Parts go through LoadExchange_Part, which downloads the
 * whole exchange as STEP and loads it into the part. Each layer logs a failure and rethrows it, so
 * one error reaches the caller after several log entries.
 */
using Autodesk.DataExchange;
using Autodesk.DataExchange.Core.Constants;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.UI.Controls;
using Autodesk.DataExchange.UI.Models;
using InvAddIn;
using InventorConnector;
using InventorConnector.Models;
using Autodesk.DataExchange.Core;
using InventorConnector2027;
using Inventor;
using Inventor24CADUtility.Modules;
using Inventor24CADUtility.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Reflection;
using System.Windows.Forms;
using InvAddIn.Helper.Utilities;

namespace InvAddIn.ConnectorReadWriteModel
{
    internal class LoadIntoAssembly
    {
        /// <summary>
        /// Load the exchange geometry into the given assembly or part document.
        /// </summary>
        internal void LoadGeometry(ExchangeItem exchangeItem, Document document)
        {
            try
            {

                GetInventorDataUpdates(exchangeItem, document);


            }
            catch (Exception ex)
            {
                // Only the message is logged here, because the inner methods have already logged
                // the full exception before rethrowing.
                StandardAddInServer.Logger.Error($"Error in loading the geometry: {ex.Message}", nameof(LoadGeometry)) ;
                throw;
            }

        }

        /// <summary>
        /// Returns true whenever no exception is thrown. That includes a null document or one that
        /// is neither an assembly nor a part, in which case nothing is loaded.
        /// </summary>
        internal bool GetInventorDataUpdates(ExchangeItem exchangeItem, Document document)
        {

            Cursor.Current = Cursors.WaitCursor;

            // Cleared first so that a value left by an earlier assembly load does not survive a
            // part load or a failed load. It is set again only on the assembly path.
            ConnectorInventorModel.AssemblyDocument = null;

            
            try
            {

                // The filter selects exchanges whose exchangeFileUrn attribute equals this item's
                // FileURN. Only the assembly path uses this URL.
                string fetchURL = ConnectorInventorModel.FdxAPIBaseURL + "/v1/exchanges?filters=attribute.exchangeFileUrn==" + exchangeItem.FileURN;
                // Read for both document types, but only the assembly path uses the result.
                var newImportedExchangeComponent = ExchangeReader.ReadExistingExchangeInDocument(document, exchangeItem.FileURN);

                try
                {
                    if (document != null && document.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                    {
                        ConnectorInventorModel.AssemblyDocument = ConnectorInventorModel.InventorAPIService.GetInventorDataUpdatesAssembly(ConnectorInventorModel.InventorApp, document, exchangeItem.FileURN, newImportedExchangeComponent, fetchURL);
                    }
                    else if (document != null && document.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                    {
                        LoadExchange_Part(exchangeItem, document);
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    StandardAddInServer.Logger.Error($"Error occurred while importing the exchange. Details - {ex.ToString()}", nameof(GetInventorDataUpdates));
                    throw;
                }

            }
            catch(Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error occurred while importing the exchange. Details - {ex.ToString()}", nameof(GetInventorDataUpdates));
                throw;
            }
        }

        internal void LoadExchange_Part(ExchangeItem exchangeItem, Document document)
        {
            try
            {
                // start to load the exchange into the part file.
                LoadExchangeIntoPart(document, exchangeItem);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error occurred while importing the exchange into part. Details - {ex.Message}", nameof(LoadExchange_Part));
                throw;
            }

            
        }
        private void LoadExchangeIntoPart(Document partDocument, ExchangeItem exchangeItem)
        {
            try
            {
                // The hub, collection and exchange ids together address the exchange to download.
                DataExchangeIdentifier identifier = new DataExchangeIdentifier()
                {
                    CollectionId = exchangeItem.ContainerID,
                    ExchangeId = exchangeItem.ExchangeID,
                    HubId = exchangeItem.HubId,
                };

                // Start and stop use the same label so the two calls pair up. If the download
                // throws, StopTracking is skipped and the catch below logs and rethrows.
                Metrics.StartTracking("Start: " + MethodBase.GetCurrentMethod()?.ToString() + ":DownloadCompleteExchangeAsSTEP", null);

                var response = ConnectorInventorModel.GetClient.DownloadCompleteExchangeAsSTEP(identifier);

                Metrics.StopTracking("Start: " + MethodBase.GetCurrentMethod()?.ToString() + ":DownloadCompleteExchangeAsSTEP", null);

                InventorApiService.LoadIntoPart(partDocument, response.Value);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in loading geometry in part document: {ex.Message}", nameof(LoadExchangeIntoPart));
                throw;
            }
        }
    }
}
