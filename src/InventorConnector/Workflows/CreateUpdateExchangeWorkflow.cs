#region Imports

using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Insights;
using InventorConnector.CADFramework.Models;
using InventorConnector.CustomForm;
using Inventor;
using System;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace InventorConnector.Workflows
{
    /// <summary>
    /// Creates or updates an exchange from the active document. The document's design view and
    /// model state are always put back afterwards.
    /// </summary>
    class CreateUpdateExchangeWorkflow
    {
        #region Fields

        /// <summary>
        /// Represents model to implement create and update exchange command functionality
        /// </summary>
        private readonly ConnectorInventorModel _model;

        #endregion

        #region Private Properties

        /// <summary>
        /// Returns Inventor Application interface
        /// </summary>
        private Inventor.Application InventorApp => ConnectorInventorModel.InventorApp;

        /// <summary>
        /// Returns Inventor Document interface
        /// </summary>
        private Inventor.Document Document => _model.Document;

        private ElementDataModel CurrentElementDataModel
        {
            get => _model.CurrentElementDataModel;
            set => _model.CurrentElementDataModel = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Returns an instance of CreateUpdateExchangeWorkflow class
        /// </summary>
        /// <param name="model">Represents model to implement create and update exchange command functionality</param>
        public CreateUpdateExchangeWorkflow(ConnectorInventorModel model)
        {
            _model = model;
        }

        #endregion

        #region Execute
        /// <summary>
        /// Writes the active document into the exchange: a new exchange (no revision yet) gets its first
        /// revision, an existing one is updated in the design view and model state it was created from.
        /// </summary>
        public async Task ExecuteAsync(ExchangeItem exchangeItem, CancellationToken cancellationToken)
        {
            // Read before anything is changed, so the finally block can restore the user's view
            // and model state even after cancellation or failure.
            DesignViewRepresentation originalView = ConnectorInventorModel.InventorAPIService.GetModelStateAndView(Document, out ModelState originalModelState);
            try
            {
                Metrics.EnableMetrics(true);
                StandardAddInServer.Logger.Debug("Initiate Create/Update Exchange", nameof(ExecuteAsync));

                // an exchange without a revision yet is being created: it has no data model
                var exchangeIdentifier = ConnectorInventorModel.FDXApiService.CreateExchangeIdentifier(exchangeItem);
                CurrentElementDataModel = await _model.GetExchangeDataAsync(exchangeIdentifier);
                cancellationToken.ThrowIfCancellationRequested();

                string viewName = _model.SetView(Document, exchangeItem, out _);
                // A new exchange filtered by views, with no stored view name, falls back to the
                // view that was active when the command started.
                if (viewName == null && CurrentElementDataModel == null && ConnectorInventorModel.SelectedFilterBy == CreateExchangeForm.FilterBy.Views)
                {
                    viewName = originalView?.Name;
                }
                string modelState = _model.SetModelState(Document, exchangeItem, out _);
                cancellationToken.ThrowIfCancellationRequested();

                await _model.ProcessExchangeDataAsync(exchangeItem, CurrentElementDataModel, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                await _model.UpdateLocalStorageAfterCreate(exchangeItem, viewName, modelState);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex);
                // Rethrown with its stack. The finally block still restores the original state and
                // finalizes the model.
                throw;
            }
            finally
            {
                // Runs on success, failure and cancellation alike, after any partial view or model
                // state switch made above.
                InventorGetModels.RestoreOriginalState(originalView, originalModelState, InventorApp);
                _model.RunFinalize();
            }
        }
        #endregion
    }
}
