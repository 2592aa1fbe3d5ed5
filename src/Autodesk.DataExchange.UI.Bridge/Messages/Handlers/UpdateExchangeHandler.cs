/*
 * Handles "UpdateExchangeRequest" messages. It converts the request's data exchange into an
 * ExchangeItem and its exchange info, opens an UpdateExchange session, runs
 * ExchangeManager.UpdateAsync in Update mode and notifies the user with the exchange title. A
 * ValidationFailedException marks the session as aborted by the connector unless it is already
 * cancelled. Any other exception marks the session as failed. Both kinds are logged and rethrown
 * unchanged. The finally block stops the session and shows the skipped-elements notice whether the
 * update succeeded or failed.
 */
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Resources.Properties;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Utilities;


namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class UpdateExchangeHandler : BaseMessageHandler
    {
        private readonly ILogger logger;
        private readonly IInteropBridge interopBridge;
        private readonly ISessionManager sessionManager;
        private const string CallerName = "UpdateExchangeHandler.HandleAsyncCore";

        internal UpdateExchangeHandler(IApplicationRegistry registry)
            : base("UpdateExchangeRequest", registry)
        {
            logger = registry.GetRequiredService<ILogger>();
            interopBridge = registry.GetRequiredService<IInteropBridge>();
            sessionManager = registry.GetRequiredService<ISessionManager>();
        }

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            var dataExchange = (message as UpdateExchangeRequest)?.Params;
            // For a message of another type, dataExchange is null and this line throws before any
            // session is started.
            var exchangeTitle = dataExchange.ExchangeTitle;
            var exchangeItem = new ExchangeItem();
            exchangeItem.FromDataExchange(dataExchange);
            var exchangeInfo = exchangeItem.FromExchangeItem();
            var exchangeManagerOptions =
                new ExchangeManagerOptions { Registry = this.ApplicationRegistry, Mode = HandlerMode.Update };
            var exchangeManager = new ExchangeManager(exchangeManagerOptions);
            // It starts as null so the finally block can reach it; if StartSession itself throws,
            // StopSession receives null.
            string sessionId = null;
            try
            {
                sessionId = this.sessionManager.StartSession(OperationType.UpdateExchange, new[] { exchangeInfo });
                await exchangeManager.UpdateAsync(exchangeItem);
                var updatedNamedExchange =
                    string.Format(Resources.Properties.Resources.UpdatedNamedExchange, exchangeTitle);
                this.interopBridge?.SendNotification(updatedNamedExchange, Severity.Success, 5000);


                var response = new UpdateExchangeResponse(message, dataExchange);
                return new MessageBundle(response);
            }
            catch (ValidationFailedException de)
            {
                // A session already cancelled keeps its cancelled status instead of being
                // overwritten as aborted.
                if (!this.sessionManager.IsCurrentSessionCancelled)
                {
                    this.sessionManager.SetCurrentSessionAsAbortedByConnector(de.Message);
                }

                this.logger.Error(de.Message, CallerName);
                // A bare rethrow keeps the original exception and stack trace for the caller; only
                // the message text is logged.
                throw;
            }
            catch (Exception e)
            {
                this.sessionManager.SetCurrentSessionAsFailed(e);
                this.logger.Error(e.Message, CallerName);
                throw;
            }
            finally
            {
                // The session is stopped before the skipped-element report path is read, and both
                // steps run on success and on failure.
                this.sessionManager.StopSession(sessionId);
                SkippedElementsNotifier.ShowNotification(this.sessionManager.GetSkippedElementReportPath(),
                    this.interopBridge);
            }
        }
    }
}
