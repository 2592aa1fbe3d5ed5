using System.Collections.Generic;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.ProgressManager.Interfaces;

namespace Autodesk.DataExchange.ProgressManager
{
    /// <summary>
    /// Default implementation of IProgressStepProvider that provides standard progress steps
    /// for Create, Load, and Update operations.
    /// </summary>
    public class DefaultProgressStepProvider : IProgressStepProvider
    {
        /// <summary>
        /// Create step for preparing the exchange by evaluating inputs, validating credentials, and setting up the environment.
        /// </summary>
        private static readonly ProgressStepDefinition PrepareExchangeStep = CreateStep(
            ProgressStepId.PrepareExchange,
            Resources.Properties.Resources.PrepareExchange,
            Resources.Properties.Resources.ExchangePrepared);

        /// <summary>
        /// Create step for translating CAD models into cloud-ready formats.
        /// </summary>
        private static readonly ProgressStepDefinition TranslateModelStep = CreateStep(
            ProgressStepId.TranslateModel,
            Resources.Properties.Resources.TranslateModel,
            Resources.Properties.Resources.ModelTranslated);

        /// <summary>
        /// Create step for uploading model data and geometry to the cloud.
        /// </summary>
        private static readonly ProgressStepDefinition UploadModelDataStep = CreateStep(
            ProgressStepId.UploadModelData,
            Resources.Properties.Resources.UploadModelData,
            Resources.Properties.Resources.ModelDataUploaded);

        /// <summary>
        /// Create step for finalizing the exchange by registering all model data and metadata.
        /// </summary>
        private static readonly ProgressStepDefinition FinalizeExchangeStep = CreateStep(
            ProgressStepId.FinalizeExchange,
            Resources.Properties.Resources.FinalizeExchange,
            Resources.Properties.Resources.ExchangeFinalized);

        /// <summary>
        /// Update step for updating model geometry and data (reuses FinalizeExchange ID).
        /// </summary>
        private static readonly ProgressStepDefinition FinalizeUpdateStep = CreateStep(
            ProgressStepId.FinalizeExchange,
            Resources.Properties.Resources.UpdateExchangeData,
            Resources.Properties.Resources.ExchangeDataUpdated);

        /// <summary>
        /// Load step for fetching exchange details to get geometry URLs.
        /// </summary>
        private static readonly ProgressStepDefinition FetchExchangeStep = CreateStep(
            ProgressStepId.FetchExchange,
            Resources.Properties.Resources.FetchExchangeDetails,
            Resources.Properties.Resources.ExchangeDetailsFetched);

        /// <summary>
        /// Load step for downloading geometry data from cloud.
        /// </summary>
        private static readonly ProgressStepDefinition DownloadExchangeDataStep = CreateStep(
            ProgressStepId.DownloadExchangeData,
            Resources.Properties.Resources.DownloadExchangeData,
            Resources.Properties.Resources.ExchangeDataDownloaded);

        /// <summary>
        /// Load step for reading geometry and loading data into the CAD host.
        /// </summary>
        private static readonly ProgressStepDefinition LoadExchangeStep = CreateStep(
            ProgressStepId.LoadExchange,
            Resources.Properties.Resources.LoadExchangeToHost,
            Resources.Properties.Resources.ExchangeLoadedToHost);

        /// <summary>
        /// Maps operations to their respective step definitions.
        /// </summary>
        private static readonly Dictionary<Operation, ProgressStepDefinition[]> OperationSteps = new Dictionary<Operation, ProgressStepDefinition[]>
        {
            { Operation.Create, new[] { PrepareExchangeStep, TranslateModelStep, UploadModelDataStep, FinalizeExchangeStep } },
            { Operation.Load, new[] { FetchExchangeStep, DownloadExchangeDataStep, LoadExchangeStep } },
            { Operation.Update, new[] { TranslateModelStep, UploadModelDataStep, FinalizeUpdateStep } },
            { Operation.LoadLatest, new[] { FetchExchangeStep, DownloadExchangeDataStep, LoadExchangeStep } }
        };

        /// <summary>
        /// Gets the default steps for the specified operation.
        /// </summary>
        /// <param name="operation">The operation to get steps for.</param>
        /// <returns>An enumerable collection of progress step definitions for the operation.</returns>
        public IEnumerable<ProgressStepDefinition> GetDefaultSteps(Operation operation)
        {
            // Operations without an entry get an empty sequence rather than an exception, so
            // callers can iterate the result without a null check. Load and LoadLatest share one
            // definition sequence, and Update's last step reuses the FinalizeExchange ID with
            // different titles, so a listener keyed by step ID receives the same ID for both
            // Create and Update finalization.
            if (OperationSteps.TryGetValue(operation, out var steps))
            {
                // The same static array is returned on every call, and its definitions are shared
                // mutable objects, so callers must treat the result as read-only or they alter the
                // defaults for every later caller.
                return steps;
            }

            // A fresh list per call, so nothing shared is exposed for unmapped operations.
            return new List<ProgressStepDefinition>();
        }

        /// <summary>
        /// Creates a progress step definition with the specified identifier and titles.
        /// </summary>
        /// <param name="stepId">Unique identifier for the step.</param>
        /// <param name="title">Display title shown during operation.</param>
        /// <param name="completionTitle">Title shown after step completion.</param>
        /// <returns>A configured progress step definition.</returns>
        private static ProgressStepDefinition CreateStep(string stepId, string title, string completionTitle)
        {
            // Static field initializers run in textual order, so every step field must stay
            // declared above OperationSteps; otherwise the arrays would capture null entries.
            return new ProgressStepDefinition
            {
                StepId = stepId,
                Title = title,
                CompletionTitle = completionTitle
            };
        }
    }
}
