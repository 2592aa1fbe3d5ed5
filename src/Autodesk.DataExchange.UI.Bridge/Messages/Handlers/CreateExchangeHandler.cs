/*
 * Creates a new exchange from a UI request and wraps the call in an insights session. The request
 * parameters are mapped to an ExchangeInput, and an ExchangeManager in Create mode does the work.
 * The session's exchange info is recorded before and after creation. Each failure is mapped to a
 * session state and a user-facing message. Whatever the outcome, the session is stopped and a
 * skipped-elements notification is offered.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Resources.Properties;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Utilities;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class CreateExchangeHandler : BaseMessageHandler
    {
        #region Fields and constructor

        private readonly ILogger logger;
        private readonly IHostingProvider hostingProvider;
        private readonly IExchangeWriter writer;
        private readonly IInteropBridge interopBridge;
        private readonly ISessionManager sessionManager;

        /// <summary>
        /// Passed as the caller name on every error log, so log entries from this handler share one
        /// source label.
        /// </summary>
        const string CallerName = nameof(CreateExchangeHandler) + "." + nameof(HandleAsyncCore);

        internal CreateExchangeHandler(IApplicationRegistry registry)
            : base(CreateExchangeRequest.CreateExchangeRequestStr, registry)
        {
            logger = registry.GetRequiredService<ILogger>();
            hostingProvider = registry.GetRequiredService<IHostingProvider>();
            writer = registry.GetRequiredService<IExchangeWriter>();
            interopBridge = registry.GetRequiredService<IInteropBridge>();
            sessionManager = registry.GetRequiredService<ISessionManager>();
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Copies the request fields one-to-one onto ExchangeInput, renaming only where the target
        /// names differ. ExchangeName becomes ExchangeTitle, and ProjectId and FolderId become
        /// ProjectID and FolderID. FolderName is not carried over; it is used only for the session
        /// info.
        /// </summary>
        internal static ExchangeInput ConvertParams(CreateExchangeParams inputParams)
        {
            return new ExchangeInput
            {
                HubId = inputParams.HubId,
                HubRegion = inputParams.HubRegion,
                ProjectID = inputParams.ProjectId,
                ProjectName = inputParams.ProjectName,
                ProjectType = inputParams.ProjectType,
                FolderID = inputParams.FolderId,
                FolderPath = inputParams.FolderPath,
                ExchangeTitle = inputParams.ExchangeName,
                ExchangeDescription = inputParams.ExchangeDescription,
                Attributes = inputParams.Attributes
            };
        }

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;

            // The message is expected to be a CreateExchangeRequest with Params set. ConvertParams
            // reads inputParams without a null check, and this happens before the try, so no
            // session has been started at that point.
            var inputParams = (message as CreateExchangeRequest)?.Params;
            var exchangeInput = ConvertParams(inputParams);
            var exchangeTitle = exchangeInput.ExchangeTitle;
            // A fresh manager is built for each request, in Create mode, and shares this handler's
            // registry.
            var dataExchangeCreator = new ExchangeManager(new()
            {
                Registry = ApplicationRegistry,
                Mode = HandlerMode.Create
            });
            // Declared outside the try so the finally block can stop whatever session was started.
            // It is still null if StartSession itself throws.
            string sessionId = null;
            try
            {
                sessionId = sessionManager.StartSession(OperationType.CreateExchange, null);
                // The session is first tagged with what the request asked for, so a failure during
                // creation is still reported against the intended name, folder and hub.
                sessionManager.SetCurrentSessionExchangeInfos(new List<ExchangeInfo>
                {
                    new()
                    {
                        ExchangeName = inputParams.ExchangeName,
                        FolderName = inputParams.FolderName,
                        FolderId = inputParams.FolderId,
                        HubId = inputParams.HubId,
                        HubRegion = inputParams.HubRegion
                    }
                }.ToArray());
                var exchange = await dataExchangeCreator.CreateAsync(exchangeInput);
                // Once creation succeeds, the request-based info is replaced with info taken from
                // the created exchange itself.
                sessionManager.SetCurrentSessionExchangeInfos(new List<ExchangeInfo>
                {
                    exchange.FromDataExchange()
                }.ToArray());
                var message1 = string.Format(Resources.Properties.Resources.CreatedNamedExchange, exchangeTitle);
                interopBridge?.SendNotification(message1, Severity.Success, 5000, null, null);
                return new MessageBundle(new CreateExchangeResponse(message, exchange), null);
            }
            catch (ValidationFailedException ex)
            {
                // If the cancel handler has already marked this session as cancelled, that state
                // is kept rather than turned into a connector abort.
                if (!sessionManager.IsCurrentSessionCancelled)
                {
                    sessionManager.SetCurrentSessionAsAbortedByConnector(ex.Message);
                }
                logger.Error(ex.Message, CallerName);
                // A bare rethrow keeps the original validation exception and its message for the
                // caller, unlike the other catches, which wrap the exception.
                throw;
            }
            catch (ApiException ex)
            {
                var message1 =  Resources.Properties.Resources.OperationFailed;
                // Picks the user-facing message and session state from the HTTP status. For
                // example, a 409 sets message1 to the exchange-exists text and records an abort
                // with that text rather than a failure; 401, 403 and any other code record a
                // failure.
                switch (ex.StatusCode)
                {
                    case 401:
                        message1 = Resources.Properties.Resources.OperationFailedUnAuthorized;
                        sessionManager.SetCurrentSessionAsFailed(ex);
                        break;
                    case 403:
                        message1 = Resources.Properties.Resources.OperationFailedDenied;
                        sessionManager.SetCurrentSessionAsFailed(ex);
                        break;
                    case 409:
                        message1 = Resources.Properties.Resources.DataExchangeCreationFailedExchangeExists;
                        sessionManager.SetCurrentSessionAsAbortedByConnector(message1);
                        break;
                    default:
                        message1 = Resources.Properties.Resources.OperationFailed;
                        sessionManager.SetCurrentSessionAsFailed(ex);
                        break;
                }
                logger.Error(ex.Message, CallerName);
                // The wrapper carries the localized message, and the ApiException is kept as the
                // inner exception.
                throw new Exception(message1, ex);
            }
            catch (Exception ex)
            {
                // Every other exception is recorded as a failure and surfaced with the generic
                // OperationFailed message.
                sessionManager.SetCurrentSessionAsFailed(ex);
                logger.Error(ex.Message, CallerName);
                throw new Exception(Resources.Properties.Resources.OperationFailed, ex);
            }
            finally
            {
                // Runs on success and on every failure path, so the session is always stopped. The
                // skipped-elements report is offered even when creation threw.
                sessionManager.StopSession(sessionId);
                SkippedElementsNotifier.ShowNotification(sessionManager.GetSkippedElementReportPath(), interopBridge);
            }
        }

        #endregion
    }
}
