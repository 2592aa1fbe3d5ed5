/*
 * Loads an exchange chosen in the UI by reading it through the connector's exchange reader inside
 * a tracked session. The request's identifier drives a GetExchangeAsync call, and the result is
 * wrapped in an ExchangeItem for the session. GetLatestExchangeDetailsAsync then validates and
 * runs the reader's latest-data action with the reader's cancellation token. Validation failures
 * and cancellations are logged and rethrown as they are. Every other exception is recorded on the
 * session and, after the finally block, rethrown wrapped with a chosen message. The finally block
 * releases the reader's token, resets the Load progress steps, stops the session and shows any
 * skipped-element report.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.Resources.Properties;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Utilities;
using DataExchangeWrapper = Autodesk.DataExchange.Core.Models.DataExchange;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    /// <summary>
    /// Handles Load Exchange request messages.
    /// </summary>
    internal class LoadExchangeHandler : BaseMessageHandler
    {
        /// <summary>
        /// The ExchangeReader of the Connector.
        /// </summary>
        private readonly IExchangeReader reader;

        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Session manager for Revit.
        /// </summary>
        private readonly ISessionManager sessionManager;

        /// <summary>
        /// Interop bridge for sending notifications to UI.
        /// </summary>
        private readonly IInteropBridge interopBridge;

        /// <summary>
        /// Progress steps manager for reset progress steps for operation to initial state.
        /// </summary>
        private readonly IProgressStepsManager progressStepsManager;


        /// <summary>
        /// The caller name for logging.
        /// </summary>
        private const string CallerName = "LoadExchangeHandler.HandleAsyncCore";


        /// <summary>
        /// Constructor of <see cref="LoadExchangeHandler"/>.
        /// </summary>
        /// <param name="registry"></param>
        internal LoadExchangeHandler(IApplicationRegistry registry) : base(LoadExchangeRequest.GetMessageType(), registry)
        {
            reader = registry.GetRequiredService<IExchangeReader>();
            logger = registry.GetRequiredService<ILogger>();
            sessionManager = registry.GetRequiredService<ISessionManager>();
            interopBridge = registry.GetRequiredService<IInteropBridge>(); 
            progressStepsManager = registry.GetRequiredService<IProgressStepsManager>();
        }

        /// <summary>
        /// Handles Load Exchange request messages.
        /// </summary>
        /// <param name="bundle"></param>
        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            // The token comes from the reader only when it is a BaseExchangeModel; otherwise the
            // default token, which can never be cancelled, is used.
            var cancellationToken = (reader as BaseExchangeModel)?.GetCancellationToken() ?? default;
            var message = bundle.Message;
            // A message of another type and a request without an identifier both end at the same
            // error.
            var identifier = (message as LoadExchangeRequest)?.Identifier;
            if (identifier == null)
            {
                throw new Exception("Exchange identifier not specified");
            }
            var exchangeInfo = identifier.FromExchangeIdentifier();
            // exception and message1 carry a general failure out of the catch blocks to the throw
            // after finally; on success they stay null and the default load-failed text.
            Exception exception = null;
            var message1 = Resources.Properties.Resources.ExchangeLoadFailed;
            string sessionId = null;

            try
            {
                sessionId = sessionManager.StartSession(OperationType.LoadExchange, new[] { exchangeInfo });
               
                var dex = await reader.GetExchangeAsync(new DataExchangeIdentifier
                {
                    CollectionId = identifier.CollectionId,
                    ExchangeId = identifier.ExchangeId,
                    HubId = identifier.HubId
                });
                var item = new ExchangeItem();
                item.FromDataExchange(dex);
                // Marks the item as read before it is converted for the session and handed to the
                // reader.
                item.IsExchangeFromRead = true;

                // The session's exchange info is replaced with info built from the fetched
                // exchange rather than from the identifier alone.
                sessionManager.SetCurrentSessionExchangeInfos(new[] { item.FromExchangeItem() });

                // Throws ValidationFailedException when the reader refuses the load, which the
                // first catch turns into an aborted session.
                await GetLatestExchangeDetailsAsync(dex, item, cancellationToken);

                interopBridge?.SendNotification(Resources.Properties.Resources.ExchangeSuccessfullyLoaded, Severity.Info);
                var response = new LoadExchangeResponse(message, dex);

                sessionManager.StopSession(sessionId);
                return new MessageBundle(response);
            }
            catch (ValidationFailedException ex)
            {
                // A session already cancelled keeps that state instead of being marked as aborted.
                if (!sessionManager.IsCurrentSessionCancelled)
                {
                    sessionManager.SetCurrentSessionAsAbortedByConnector(ex.Message);
                }
                this.logger.Error(ex.Message, CallerName);
                sessionManager.StopSession(sessionId);
                // Rethrown as is, so the caller sees the validation failure rather than the
                // generic wrapper at the end.
                throw;
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation marks the session cancelled unless it already is, and the exception
                // is also logged through the session manager before being rethrown.
                if (!sessionManager.IsCurrentSessionCancelled)
                {
                    sessionManager.SetCurrentSessionAsCancelled();
                }
                this.logger.Error(ex.Message, CallerName);
                sessionManager.LogErrorAdp(ex, CallerName);
                sessionManager.StopSession(sessionId);
                SkippedElementsNotifier.ShowNotification(sessionManager.GetSkippedElementReportPath(), interopBridge);
                throw;
            }
            catch(AggregateException ex)
            {
                sessionManager.SetCurrentSessionAsFailed(ex);
                exception = ex;
                message1 = ex.Message;
                // The first ApiException inside the aggregate, if any, replaces it as both the
                // inner exception and the message. For example, an aggregate holding an
                // IOException and then an ApiException reports the ApiException's message.
                if(ex.InnerExceptions?.FirstOrDefault(n => n is ApiException) is ApiException apiException)
                {
                    exception = apiException;
                    message1 = apiException.Message;
                }
            }
            catch(Exception ex)
            {
                sessionManager.SetCurrentSessionAsFailed(ex);
                exception = ex;
                // Falls through to the throw after the finally block instead of rethrowing here.
                message1 = ex.Message;
            }
            finally
            {
                (reader as BaseExchangeModel)?.ReleaseCancellationToken();
                // Returns the Load progress steps to their initial state on every path, so the
                // next load starts its progress afresh.
                progressStepsManager?.ResetProgressStepsForOperation(Operation.Load);
                // Only the two catch blocks that fall through set exception; validation and
                // cancellation failures were already logged in their own catch blocks.
                if (exception != null)
                {
                    this.logger.Error(exception.Message, CallerName);
                }
                sessionManager.StopSession(sessionId);
                SkippedElementsNotifier.ShowNotification(sessionManager.GetSkippedElementReportPath(), interopBridge);
            }

            // Reached only after the general or aggregate catch ran, since success returns from
            // the try and the other catches rethrow.
            throw new Exception(message1, exception);
        }

        /// <summary>
        /// This method gets the Exchange latest details which is needed to load the exchange.
        /// </summary>
        /// <param name="exchange">Exchange created in Hub</param>
        /// <param name="item">An instance of <see cref="IExchangeItem"/></param>
        private async Task GetLatestExchangeDetailsAsync(IDataExchange exchange, IExchangeItem item, System.Threading.CancellationToken cancellationToken)
        {
            // Validation runs before any data is loaded; a false result stops the load with the
            // LoadExchange validation context.
            if (!await reader.ValidateGetLatestExchangeDetailsAsync())
            {
                throw new ValidationFailedException("Load exchange validation failed", ValidationContext.LoadExchange);
            }

            // Runs the reader's latest-data load for the item, passing on the cancellation token
            // taken from the reader.
            await reader.OnGetLatestExchangeDataAction(item as ExchangeItem, cancellationToken);
            // Cleared only after the load action completes, so a failed or cancelled load leaves
            // the flag as it was.
            exchange.IsUpdateAvailable = false;
        }
    }
}
