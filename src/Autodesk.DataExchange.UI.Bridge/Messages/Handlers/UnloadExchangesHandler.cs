/*
 * Handles "UnloadExchangesRequest" messages. It turns each requested data exchange into an
 * ExchangeItem and unloads the items through an ExchangeManager in Unload mode. It then shows the
 * number of unloaded exchanges to the user and unsubscribes each unloaded exchange from update
 * events. The response carries the ids that the manager returned as unloaded. Failures inside the
 * try are logged and rethrown wrapped in an exception with resource text and the original as its
 * inner exception.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Resources.Properties;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Utilities;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class UnloadExchangesHandler : BaseMessageHandler
    {
        private readonly ILogger logger;
        private readonly IInteropBridge interopBridge;
        private readonly IEventsController eventsController;

        internal UnloadExchangesHandler(IApplicationRegistry registry) : base(
            "UnloadExchangesRequest",
            registry)
        {
            logger = registry.GetRequiredService<ILogger>();
            interopBridge = registry.GetRequiredService<IInteropBridge>();
            // events controller may be null in case of syncronous mode so use GetService
            eventsController = registry.GetService<IEventsController>();
        }

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            // A message of another type leaves exchanges null, and the Select below then throws
            // outside the try, so that case is neither logged nor wrapped.
            var exchanges = (message as UnloadExchangesRequest)?.Params;
            // Select is lazy, so each conversion runs only when UnloadAsync enumerates the
            // sequence, inside the try, where conversion errors are logged and wrapped.
            var exchangeItems = exchanges.Select(dataExchange =>
            {
                var exchangeItem = new ExchangeItem();
                exchangeItem.FromDataExchange(dataExchange);
                return exchangeItem;
            });
            try
            {
                var exchangeManagerOptions =
                    new ExchangeManagerOptions { Registry = this.ApplicationRegistry, Mode = HandlerMode.Unload };
                var exchangeManager = new ExchangeManager(exchangeManagerOptions);
                var unloadedExchangeIds = await exchangeManager.UnloadAsync(exchangeItems);
                // Only the returned ids are counted. For example, if five exchanges were requested
                // and three ids come back, the notification text is formatted with 3.
                var unloadedExchanges = unloadedExchangeIds.Count();
                string unloadedSelectedExchanges =
                    string.Format(Resources.Properties.Resources.UnloadedSelectedExchanges, unloadedExchanges);
                this.interopBridge
                    ?.SendNotification(unloadedSelectedExchanges, Severity.Success, 5000);
                // Only the exchanges that were actually unloaded are unsubscribed, and this runs
                // after the notification has been sent.
                await this.UnsubscribeEvent(unloadedExchangeIds);
                var response = new UnloadExchangesResponse(message, unloadedExchangeIds);
                return new MessageBundle(response);
            }
            catch (Exception e)
            {
                this.logger.Error(e);
                throw new Exception(Resources.Properties.Resources.UnloadingSelectedExchangesFailed,
                    e);
            }
        }

        private async Task UnsubscribeEvent(IEnumerable<string> exchangeIds)
        {
            // Unsubscribing happens only when the eventing setting reads "ON" in any letter case.
            // The null check covers a registry with no events controller, which GetService allows.
            if (string.Equals(Constants.EventingStatus, "ON", StringComparison.InvariantCultureIgnoreCase))
            {
                foreach (var exchangeId in exchangeIds)
                {
                    if (this.eventsController != null)
                    {
                        await this.eventsController.UnsubscribeToExchangeUpdateEvent(exchangeId, true);
                    }
                }
            }
        }
    }
}
