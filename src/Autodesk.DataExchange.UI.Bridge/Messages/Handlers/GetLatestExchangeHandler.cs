/*
 * Brings an exchange up to its latest version when the UI asks, then reports the outcome as a
 * notification and a response carrying the updated exchange. The request's data exchange is turned
 * into an ExchangeItem and an exchange info for the session. An ExchangeManager in GetLatest mode
 * then checks for an update and fetches it. A session from the session manager wraps this work:
 * any exception marks it failed, and it is stopped on every path, after which any skipped-element
 * report is offered to the user.
 */
using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Resources.Properties;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Utilities;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    /// <summary>
    /// Handles GetLatestExchange request messages.
    /// </summary>
    internal class GetLatestExchangeHandler : BaseMessageHandler
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// The interop bridge.
        /// </summary>
        private readonly IInteropBridge interopBridge;

        /// <summary>
        /// Session manager for Revit.
        /// </summary>
        private readonly ISessionManager sessionManager;

        /// <summary>
        /// The caller name for logging.
        /// </summary>
        private const string CallerName = "GetLatestExchangeHandler.HandleAsyncCore";

        /// <summary>
        /// Constructor of <see cref="GetLatestExchangeHandler"/>.
        /// </summary>
        /// <param name="registry"></param>
        internal GetLatestExchangeHandler(IApplicationRegistry registry) : base(GetLatestExchangeRequest.GetMessageType(), registry)
        {
            logger = registry.GetRequiredService<ILogger>();
            interopBridge = registry.GetRequiredService<IInteropBridge>();
            sessionManager = registry.GetRequiredService<ISessionManager>();
        }

        /// <summary>
        /// Handles GetLatestExchange request messages.
        /// </summary>
        /// <param name="bundle"></param>
        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            var request = message as GetLatestExchangeRequest;
            var dex = request?.Params;
            var title = dex.ExchangeTitle;
            var exchangeItem = new ExchangeItem();
            exchangeItem.FromDataExchange(dex);
            var exchangeInfo = exchangeItem.FromExchangeItem();
            // Passes this handler's registry so the manager uses the same services, with the mode
            // set to GetLatest for this operation.
            var exchangeManagerOptions = new ExchangeManagerOptions { Registry = ApplicationRegistry, Mode = HandlerMode.GetLatest };
            var exchangeManager = new ExchangeManager(exchangeManagerOptions);
            // Declared outside the try so the finally block can stop the session; it stays null if
            // StartSession throws.
            string sessionId = null;
            try
            {
                // The session is tagged as a latest-exchange load and carries the single exchange
                // info built above.
                sessionId = sessionManager.StartSession(OperationType.LoadLatestExchange, new[] { exchangeInfo! });
                // Only when the exchange does not already flag an update is the manager asked; a
                // confirmed no-change result skips the fetch.
                if (!dex.IsUpdateAvailable)
                {
                    var isUpdateAvailable = await exchangeManager.IsExchangeUpdateAvailable(dex);
                    if (!isUpdateAvailable)
                    {
                        var notificationMessage = string.Format(Resources.Properties.Resources.NoChangesFoundInExchange_,
                            dex.ExchangeTitle);
                        interopBridge?.SendNotification(notificationMessage, Severity.Success);
                        // Returns the unchanged exchange; the finally block still stops the
                        // session.
                        return new MessageBundle(new GetLatestExchangeResponse(message, dex));
                    }
                }

                // Fetches the latest data for the item built from the request, and the result is
                // copied back onto the same exchange object that the response returns.
                var exchangeItemResult = await exchangeManager.GetLatestAsync(exchangeItem);
                var successMessage = string.Format(Resources.Properties.Resources.GotLatestNamedExchange, title);
                interopBridge?.SendNotification(successMessage, Severity.Success);
                dex.FromExchangeItem(exchangeItemResult);
                return new MessageBundle(new GetLatestExchangeResponse(message, dex));
            }
            catch(Exception exception)
            {
                // Runs before the finally block stops the session, so the failure is set on the
                // session first.
                sessionManager.SetCurrentSessionAsFailed(exception);
                logger.Error(exception.Message, CallerName);
                // The original exception's message goes to the log and the exception stays
                // available as the inner exception, while the caller sees the generic failure
                // text.
                throw new Exception(Resources.Properties.Resources.OperationFailed, exception);
            }
            finally
            {
                sessionManager.StopSession(sessionId);
                // Runs on success, on no-change and on failure alike, after the session has been
                // stopped.
                SkippedElementsNotifier.ShowNotification(sessionManager.GetSkippedElementReportPath(), interopBridge);
            }

        }
    }
}
