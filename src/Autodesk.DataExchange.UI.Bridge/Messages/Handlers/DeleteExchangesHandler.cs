/*
 * Deletes a set of exchanges chosen in the UI. The request's DataExchange list is converted to
 * ExchangeItems, and an ExchangeManager in Delete mode is asked to remove them, inside an insights
 * session that records the same exchanges. On success the user gets a notification and a true
 * response. Any failure marks the session failed and is rethrown with a localized message. The
 * session is stopped in every case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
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
    internal class DeleteExchangesHandler : BaseMessageHandler
    {
        #region Fields and Constructor

        private readonly ILogger logger;
        private readonly IInteropBridge interopBridge;
        private readonly ISessionManager sessionManager;

        const string CallerName = nameof(DeleteExchangesHandler) + "." + nameof(HandleAsyncCore);

        internal DeleteExchangesHandler(IApplicationRegistry registry)
            : base(DeleteExchangesRequest.DeleteExchangesRequestStr, registry)
        {
            logger = registry.GetRequiredService<ILogger>();
            interopBridge = registry.GetRequiredService<IInteropBridge>();
            sessionManager = registry.GetRequiredService<ISessionManager>();
        }

        #endregion

        #region Internal Methods

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            var parameters = (message as DeleteExchangesRequest)?.Params;
            // The conversion runs before the try, so an error here starts no session and reaches
            // the caller unwrapped.
            var exchangesToDelete = ConvertToExchangeItems(parameters);
           
            // Kept outside the try so the finally block can stop the session, or receive null if
            // StartSession never returned.
            string sessionId = null;
            try
            {
                var options = new ExchangeManagerOptions
                {
                    Registry = ApplicationRegistry,
                    Mode = HandlerMode.Delete
                };
                // The session is tagged with every requested exchange, converted from the same
                // list that feeds the delete, so the insights data matches what was attempted.
                sessionId = sessionManager.StartSession(OperationType.DeleteExchange, parameters.Select(x => x.FromDataExchange()).ToList());
                var exchangeManager = new ExchangeManager(options);
                // All items are handed to the manager in a single call.
                await exchangeManager.DeleteAsync(exchangesToDelete);
                var message1 = Resources.Properties.Resources.DeletedSelectedExchanges;
                interopBridge?.SendNotification(message1, Severity.Success, 5000, null, null);
                return new MessageBundle(new SimpleBooleanResponse(message, true));
            }
            catch (Exception ex)
            {
                // There is no per-status mapping here: any exception, including one from
                // StartSession, is recorded as a failure, logged, and wrapped with the
                // DeletingSelectedExchangesFailed message.
                sessionManager.SetCurrentSessionAsFailed(ex);
                logger.Error(ex);
                var message1 = Resources.Properties.Resources.DeletingSelectedExchangesFailed;
                throw new Exception(message1, ex);
            }
            finally
            {
                sessionManager.StopSession(sessionId);
            }
        }

        /// <summary>
        /// Builds one ExchangeItem per DataExchange, in input order, by filling a new item through
        /// FromDataExchange. An empty input gives an empty list.
        /// </summary>
        private List<ExchangeItem> ConvertToExchangeItems(IEnumerable<DataExchange.Core.Models.DataExchange> dataExchanges)
        {
            return dataExchanges.Select(de =>
            {
                var exchangeItem = new ExchangeItem();
                exchangeItem.FromDataExchange(de);
                return exchangeItem;
            }).ToList();
        }

        #endregion
    }
}
