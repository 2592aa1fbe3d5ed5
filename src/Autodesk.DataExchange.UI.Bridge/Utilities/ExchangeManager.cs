/*
 * Runs create, update, delete, get-latest and unload operations on data exchanges by combining an
 * exchange writer or reader with the hosting provider, session manager and progress steps manager,
 * all resolved from the registry passed in the options. The mode given at construction decides
 * whether the writer or the reader is resolved, and DeleteAsync, UnloadAsync and
 * UpdateInternalAsync refuse to run in the wrong mode. Creation validates, creates the exchange
 * through the writer, records it as the current session's exchange, then pushes content through
 * the same path as an update, rolling the new exchange back if that fails. CreateAsync,
 * UpdateAsync and GetLatestAsync release the cancellation token taken from the reader or writer
 * and reset the progress steps for their operation once the guarded work finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Resources.Properties;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.UI.Core.Interfaces;
using System.Threading;

namespace Autodesk.DataExchange.UI.Utilities
{
    using Core = Autodesk.DataExchange.Core;
    using Resources = Autodesk.DataExchange.Resources.Properties.Resources;

    internal class ExchangeManager
    {
        #region Private fields

        private readonly ILogger logger;
        private readonly IHostingProvider hostingProvider;
        private readonly IExchangeReader exchangeReader;
        private readonly IExchangeWriter exchangeWriter;
        private readonly IInteropBridge interopBridge;
        private readonly ISessionManager sessionManager;
        private readonly IProgressStepsManager progressStepsManager;

        /// <summary>
        /// The Create default is always overwritten by the constructor from options.Mode.
        /// </summary>
        private readonly HandlerMode handlerMode = HandlerMode.Create;

        #endregion

        #region Constructor

        internal ExchangeManager(ExchangeManagerOptions options)
        {
            handlerMode = options.Mode;

            // A missing registry fails construction with an ArgumentNullException whose parameter
            // name is "Registry".
            var registry = options.Registry ?? throw new ArgumentNullException("Registry");

            logger = registry.GetRequiredService<ILogger>();
            hostingProvider = registry.GetRequiredService<IHostingProvider>();
            interopBridge = registry.GetRequiredService<IInteropBridge>();
            sessionManager = registry.GetRequiredService<ISessionManager>();
            progressStepsManager = registry.GetRequiredService<IProgressStepsManager>();

            // Create, Update and Delete resolve only the writer; GetLatest and Unload resolve only
            // the reader; any other mode leaves both null, so methods that use the absent one have
            // nothing to call.
            switch (handlerMode)
            {
                case HandlerMode.Create:
                case HandlerMode.Update:
                case HandlerMode.Delete:
                    exchangeWriter = registry.GetRequiredService<IExchangeWriter>();
                    break;

                case HandlerMode.GetLatest:
                case HandlerMode.Unload:
                    exchangeReader = registry.GetRequiredService<IExchangeReader>();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Check exchange for updation
        /// </summary>
        /// <param name="dataExchange"></param>
        /// <returns></returns>
        internal async Task<bool> IsExchangeUpdateAvailable(Core.Models.DataExchange dataExchange)
        {
            // A fresh object carrying only the four identifiers is sent, so the reader sets
            // IsUpdateAvailable on this copy and the caller's exchange is left unchanged.
            List<Core.Models.DataExchange> dataExchanges = new List<Core.Models.DataExchange>
            {
                new Core.Models.DataExchange
                {
                    ExchangeID = dataExchange.ExchangeID,
                    CollectionID = dataExchange.CollectionID,
                    HubId = dataExchange.HubId,
                    FileVersionId = dataExchange.FileVersionId
                }
            };

            await exchangeReader.GetLatestUpdatesForExchangesAsync(dataExchanges);
            // The answer is read back from the single copy that the reader has just filled in.
            return dataExchanges.First().IsUpdateAvailable;
        }

        /// <summary>
        /// Create new Exchange
        /// </summary>
        /// <param name="exchangeInput"></param>
        /// <returns></returns>
        internal async Task<Core.Models.DataExchange> CreateAsync(ExchangeInput exchangeInput)
        {
            // If the writer is not a BaseExchangeModel, the token is default (never cancelled) and
            // the release in the finally block is skipped by the null-conditional call.
            BaseExchangeModel baseExchangeModel = exchangeWriter as BaseExchangeModel;
            var cancellationToken = baseExchangeModel?.GetCancellationToken() ?? default;

            // Validation runs before the try block, so a failure reaches the caller as an
            // unwrapped ValidationFailedException and the finally block does not run; the messages
            // are joined into one string.
            string validationMsg = await ValidateForExchangeCreation().ConfigureAwait(false);
            if (!string.IsNullOrEmpty(validationMsg))
            {
                throw new ValidationFailedException(validationMsg, ValidationContext.DxApiValidation);
            }

            // Only ViewableGenerationException and AggregateException are caught below; any other
            // exception passes through the finally block and reaches the caller unchanged.
            Exception exception = null;
            string errorMessage = Resources.ExchangeCreateFailed;

            try
            {
                return await CreateInternalAsync(exchangeInput, cancellationToken).ConfigureAwait(false);
            }
            catch (ViewableGenerationException ex)
            {
                exception = ex;
                errorMessage = Resources.ViewableGeneratingFailed;
            }
            catch (AggregateException ex)
            {
                exception = ex;

                // An ApiException's own message is preferred over the viewable message: an
                // aggregate holding both reports the API message, while one holding neither keeps
                // ExchangeCreateFailed.
                var apiException = ex.InnerExceptions?.FirstOrDefault(n => n is ApiException);
                if (apiException != null)
                {
                    errorMessage = apiException.Message;
                }
                else if (ex.InnerExceptions?.Any(n => n is ViewableGenerationException) == true)
                {
                    errorMessage = Resources.ViewableGeneratingFailed;
                }
            }
            finally
            {
                //// Release cancellation token
                baseExchangeModel?.ReleaseCancellationToken();
                // Progress steps are reset for Create whether creation succeeded or failed.
                progressStepsManager?.ResetProgressStepsForOperation(Operation.Create);
            }

            // Reached only after one of the two catch blocks, so the original exception is always
            // kept as the inner exception.
            throw new Exception(errorMessage, exception);
        }

        /// <summary>
        /// Update exchange
        /// </summary>
        /// <param name="exchangeItem"></param>
        /// <returns></returns>
        internal async Task UpdateAsync(ExchangeItem exchangeItem)
        {
            BaseExchangeModel baseExchangeModel = exchangeWriter as BaseExchangeModel;
            var cancellationToken = baseExchangeModel?.GetCancellationToken() ?? default;

            // Write permission is checked before deletion, and both checks run before the try
            // block, so their exceptions skip the token release and progress reset.
            if (!await HasWriteAccessToFolderAsync(exchangeItem.ProjectURN, exchangeItem.FolderURN).ConfigureAwait(false))
            {
                throw new Exception(Resources.FolderPermissionDenied);
            }

            if (await IsExchangeDeletedAsync(exchangeItem.FileURN, exchangeItem.FolderURN, exchangeItem.ProjectURN).ConfigureAwait(false))
            {
                throw new Exception(Resources.ExchangeAlreadyDeletedRemoveFromList);
            }

            try
            {
                await UpdateInternalAsync(exchangeItem, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                //// Release cancellation token
                baseExchangeModel?.ReleaseCancellationToken();
                progressStepsManager.ResetProgressStepsForOperation(Operation.Update);
            }
        }

        /// <summary>
        /// Delete exchange
        /// </summary>
        /// <returns></returns>
        internal async Task DeleteAsync(IEnumerable<ExchangeItem> exchangeItems)
        {
            // Deletion needs the writer, which is resolved only in Delete mode.
            if (handlerMode != HandlerMode.Delete)
            {
                throw new InvalidOperationException("DeleteAsync should be called only for deletion");
            }

            // Items are deleted one at a time in order; the first failure throws and the remaining
            // items are not attempted, while items already deleted stay deleted.
            foreach (var exchangeItem in exchangeItems)
            {
                string sessionId = null;

                try
                {
                    // Each item gets its own session, so failure marking and the skipped-element
                    // report apply per exchange.
                    sessionId = this.sessionManager.StartSession(
                        OperationType.DeleteExchange, 
                        new[] { exchangeItem.FromExchangeItem() });

                    await exchangeWriter.DeleteExchangeAsync(exchangeItem).ConfigureAwait(false);
                    // The hosting copy is removed only after the writer's delete succeeds, and
                    // that call is awaited so its errors are caught below.
                    await Task.Run(() => hostingProvider.DeleteExchangeAsync(exchangeItem.ProjectURN, exchangeItem.FileURN)).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    logger.Error("Failed to delete exchange: " + exchangeItem.Name, nameof(DeleteAsync));
                    logger.Error(ex);

                    // The session is marked failed before it is stopped in the finally block.
                    this.sessionManager.SetCurrentSessionAsFailed(ex);

                    throw new Exception("Failed to delete exchange: " + exchangeItem.Name, ex);
                }
                finally
                {
                    // Runs on success and failure; sessionId stays null if StartSession itself
                    // threw.
                    this.sessionManager.StopSession(sessionId);
                    // The skipped-elements notification is shown after every item, including a
                    // failed one.
                    SkippedElementsNotifier.ShowNotification(this.sessionManager.GetSkippedElementReportPath(), interopBridge);
                }
            }
        }

        /// <summary>
        /// Load latest updates for exchange
        /// </summary>
        /// <param name="exchangeItem"></param>
        /// <returns></returns>
        internal async Task<ExchangeItem> GetLatestAsync(ExchangeItem exchangeItem)
        {
            // The token comes from the reader here, since GetLatest mode resolves no writer.
            BaseExchangeModel baseExchangeModel = exchangeReader as BaseExchangeModel;
            var cancellationToken = baseExchangeModel?.GetCancellationToken() ?? default;

            var fileUrn = exchangeItem.FileURN;
            var folderUrn = exchangeItem.FolderURN;
            var projectUrn = exchangeItem.ProjectURN;

            if (await IsExchangeDeletedAsync(fileUrn, folderUrn, projectUrn).ConfigureAwait(false))
            {
                throw new Exception(Resources.ExchangeAlreadyDeletedRemoveFromList);
            }

            try
            {
                // When reader validation returns false, the item is returned unchanged and no data
                // is loaded.
                var isValid = await exchangeReader.ValidateGetLatestExchangeDetailsAsync().ConfigureAwait(false);

                if (isValid)
                {
                    await exchangeReader.OnGetLatestExchangeDataAction(exchangeItem, cancellationToken).ConfigureAwait(false);
                    // Once the latest data is loaded, the item is marked as having no pending
                    // update.
                    exchangeItem.IsUpdateEnabled = false;
                }

                return exchangeItem;
            }
            finally
            {
                //// Release cancellation token
                baseExchangeModel?.ReleaseCancellationToken();
                // Progress steps for Load are reset even when loading throws.
                progressStepsManager.ResetProgressStepsForOperation(Operation.Load);
            }
        }

        /// <summary>
        /// Unload exchanges
        /// </summary>
        /// <returns></returns>
        internal async Task<IEnumerable<string>> UnloadAsync(IEnumerable<ExchangeItem> exchangeItems)
        {
            if (handlerMode != HandlerMode.Unload)
            {
                throw new InvalidOperationException("UnloadAsync should be called only for unloading");
            }

            // Only items that came from a read are unloaded; if none qualify, an empty sequence is
            // returned without calling the reader.
            var exchangeItemsList = exchangeItems.Where(n => n.IsExchangeFromRead).ToList();
            if (!exchangeItemsList.Any())
            {
                return Enumerable.Empty<string>();
            }

            return await exchangeReader.UnloadExchangesAsync(exchangeItemsList).ConfigureAwait(false);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Create new Exchange
        /// </summary>
        /// <param name="exchangeInput"></param>
        /// <returns></returns>
        private async Task<Core.Models.DataExchange> CreateInternalAsync(
            ExchangeInput exchangeInput, CancellationToken cancellationToken = default)
        {
            // Get Project Type and Name
            if (exchangeInput.ProjectType == null || string.IsNullOrEmpty(exchangeInput.ProjectName))
            {
                // The project lookup runs only when the type is null or the name is empty;
                // ProjectType is then replaced by the lookup result even if it was already set,
                // while an existing ProjectName is kept.
                var hubId = exchangeInput.HubId;
                var projectId = exchangeInput.ProjectID;

                var projectInfo = await Task.Run(() => hostingProvider.GetProjectInformationAsync(hubId, projectId)).ConfigureAwait(false);

                exchangeInput.ProjectType = projectInfo?.ProjectType;

                if (string.IsNullOrEmpty(exchangeInput.ProjectName))
                {
                    // A missing lookup result leaves the name as an empty string rather than null.
                    exchangeInput.ProjectName = projectInfo?.ProjectName ?? string.Empty;
                }
            }

            var dataExchange = await exchangeWriter.CreateExchangeAsync(exchangeInput, cancellationToken).ConfigureAwait(false);
            // A null result throws before any session info is recorded, so there is nothing to
            // roll back.
            if (dataExchange == null)
            {
                throw new Exception(Resources.ExchangeCreateFailed);
            }

            // The current session is pointed at the new exchange alone, so the session failure
            // marks set later during the content update refer to it.
            sessionManager.ClearCurrentSessionInfos();
            sessionManager.SetCurrentSessionExchangeInfos(
                new[] { new ExchangeInfo()
                {
                    ExchangeName = dataExchange.ExchangeTitle,
                    ExchangeId = dataExchange.ExchangeID,
                    CollectionId = dataExchange.CollectionID,
                    HubId = dataExchange.HubId,
                    UpdatedBy = dataExchange.UpdatedBy,
                    FolderId = dataExchange.FolderURN,
                    HubRegion = dataExchange.HubRegion
                } });

            // The item is built from the created exchange so that the update below writes content
            // into the exchange that has just been created.
            var exchangeItem = new ExchangeItem();
            exchangeItem.FromDataExchange(dataExchange);

            try
            {
                await UpdateInternalAsync(exchangeItem, cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // A cancelled content update deletes the half-created exchange before the
                // cancellation is rethrown.
                await RollbackExchangeCreation(exchangeItem).ConfigureAwait(false);
                throw;
            }
            catch (AggregateException ae)
            {
                // An AggregateException holding a ViewableGenerationException rethrows that inner
                // exception without rollback, so the exchange is kept; any other aggregate is
                // rolled back.
                var innerEx = ae.InnerExceptions?.FirstOrDefault(n => n is ViewableGenerationException);
                if (innerEx != null)
                {
                    throw innerEx;
                }

                await RollbackExchangeCreation(exchangeItem).ConfigureAwait(false);
                throw;
            }
            catch (Exception)
            {
                // Every other failure rolls back the new exchange first, then rethrows the
                // original exception.
                await RollbackExchangeCreation(exchangeItem).ConfigureAwait(false);
                throw;
            }

            // The exchange returned by the writer is returned, not the item that was updated.
            return dataExchange;
        }

        /// <summary>
        /// Update exchange
        /// </summary>
        /// <param name="exchangeItem"></param>
        /// <returns></returns>
        private async Task UpdateInternalAsync(
            ExchangeItem exchangeItem, CancellationToken cancellationToken = default)
        {
            // Both creation and update push content through this method, so only those two modes
            // are allowed.
            if (handlerMode != HandlerMode.Create && handlerMode != HandlerMode.Update)
            {
                throw new InvalidOperationException("UpdateInternalAsync should be called only for creation/update");
            }
            var isUpdating = handlerMode == HandlerMode.Update;

            // The exchange ID is passed to the writer's validation under the key held in
            // Resources.ExchangeId.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { Resources.ExchangeId, exchangeItem.ExchangeID },
            };

            string validationMessage = await ValidateForExchangeUpdate(parameters).ConfigureAwait(false);
            // Validation runs in both modes, but its messages stop the call only when updating; in
            // Create mode they are ignored.
            if (isUpdating && !string.IsNullOrEmpty(validationMessage))
            {
                throw new ValidationFailedException(validationMessage, ValidationContext.ExchangeLoadSkipped);
            }

            try
            {
                await exchangeWriter.UpdateExchangeAsync(exchangeItem, cancellationToken).ConfigureAwait(false);
            }
            catch (AggregateException ex)
            {
                // The session is marked failed before the exception is translated for the caller.
                sessionManager.SetCurrentSessionAsFailed(ex);

                // A viewable-generation failure is rethrown as is, so callers can tell it apart
                // and show the viewable-specific message.
                if (ex.InnerExceptions?.FirstOrDefault(n => n is ViewableGenerationException) is Exception viewableGenerationException)
                {
                    throw viewableGenerationException;
                }
                else
                {
                    // Other failures are wrapped with the message for the current mode, keeping
                    // the original as the inner exception.
                    throw new Exception(isUpdating ? Resources.ExchangeUpdateFailed : Resources.ExchangeCreateFailed, ex);
                }
            }
            catch (Exception ex)
            {
                sessionManager.SetCurrentSessionAsFailed(ex);
                throw new Exception(isUpdating ? Resources.ExchangeUpdateFailed : Resources.ExchangeCreateFailed, ex);
            }
        }

        /// <summary>
        /// Joins the writer's errors with line breaks, each followed by a newline, so ["A", "B"]
        /// gives "A", newline, "B", newline; a null or empty list gives string.Empty, which callers
        /// treat as passing.
        /// </summary>
        private async Task<string> ValidateForExchangeCreation()
        {
            var validationErrors = await exchangeWriter.ValidateCanCreateExchangeAsync().ConfigureAwait(false);
            if (validationErrors != null && validationErrors.Any())
            {
                var sbValidationErrors = new StringBuilder();
                validationErrors.ToList().ForEach((string error) =>
                {
                    sbValidationErrors.AppendLine(error);
                });

                return sbValidationErrors.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Same joining as creation validation, using the parameters that carry the exchange ID.
        /// </summary>
        private async Task<string> ValidateForExchangeUpdate(Dictionary<string, object> parameters)
        {
            var validationErrors = await exchangeWriter.ValidateCanUpdateExchangeAsync(parameters).ConfigureAwait(false);
            if (validationErrors != null && validationErrors.Any())
            {
                var sbValidationErrors = new StringBuilder();
                validationErrors.ToList().ForEach((string error) =>
                {
                    sbValidationErrors.AppendLine(error);
                });

                return sbValidationErrors.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// The folder is checked first; if it is deleted, the exchange counts as deleted without
        /// fetching its metadata.
        /// </summary>
        private async Task<bool> IsExchangeDeletedAsync(string fileUrn, string folderUrn, string projectUrn)
        {
            List<string> folders = new List<string> { folderUrn };
            var deletedFolders = await Task.Run(() => hostingProvider.CheckDeletedFoldersAsync(projectUrn, folders)).ConfigureAwait(false);
            if (deletedFolders != null && deletedFolders.FirstOrDefault().Deleted)
            {
                return true;
            }

            var exchangeMetaData = await Task.Run(() => hostingProvider.GetExchangeMetaDataAsync(projectUrn, fileUrn)).ConfigureAwait(false);
            // Metadata with no data, or with the hidden attribute set, also counts as deleted.
            return exchangeMetaData.Data == null || exchangeMetaData.Data.Attributes.Hidden;
        }

        private async Task<bool> HasWriteAccessToFolderAsync(string projectUrn, string folderUrn)
        {
            // The permissions call is read back through this same FolderInfo instance, so it is
            // kept in a variable rather than built inline.
            var folderInfo = new FolderInfo() { FolderId = folderUrn, ProjectId = projectUrn };
            List<FolderInfo> folders = new List<FolderInfo> { folderInfo };

            await Task.Run(() => hostingProvider.GetProjectFoldersPermissionsAsync(folders)).ConfigureAwait(false);

            // The result is read from the IsReadOnly value found on the instance after the
            // permissions call.
            return !folderInfo.IsReadOnly;
        }

        private async Task RollbackExchangeCreation(ExchangeItem exchangeItem)
        {
            // local/hosting rollback asynchronously
            try
            {
                // Only the writer's delete is awaited, so only its exceptions reach the catch
                // below.
                await exchangeWriter.DeleteExchangeAsync(exchangeItem).ConfigureAwait(false);
                // The hosting delete is started without being awaited; the rollback returns
                // without waiting for it, and its errors are not observed here.
                _ = Task.Run(() => hostingProvider.DeleteExchangeAsync(exchangeItem.ProjectURN, exchangeItem.FileURN));
            }
            catch (Exception ex)
            {
                // Rollback errors are logged as warnings and swallowed, so the caller rethrows the
                // original failure instead.
                logger.Warning(ex.Message, nameof(RollbackExchangeCreation));
            }
        }

        #endregion
    }
}
