/*
 * Returns exchanges to the UI, either one exchange looked up by identifier or a filtered list
 * sorted newest first. When eventing is switched on, it also subscribes to update events for the
 * exchanges it is about to return.
 */
using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using System.Linq;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class GetExchangesHandler : BaseMessageHandler
    {
        #region Fields and constructor

        private readonly IExchange exchange;

        internal GetExchangesHandler(IApplicationRegistry registry)
            : base(GetExchangesRequest.GetExchangesRequestStr, registry)
        {
            exchange = registry.GetRequiredService<IExchange>();
        }

        #endregion

        #region Internal methods

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            //Validate input message
            if (!(message is GetExchangesRequest request))
            {
                throw new Exception("Invalid message type: " + message.MessageType);
            }

            // The response is created up front, so when no exchange is found, or neither
            // identifier nor filter is set, an empty response is still returned.
            var response = new GetExchangesResponse(message);

            // Identifier wins over Filter: if both are set, only the single lookup runs.
            if (request.Identifier != null)
            {
                // The reader is resolved from the registry on each call rather than held in a
                // field.
                var exchangeItem = await ApplicationRegistry.GetRequiredService<IExchangeReader>().GetExchangeAsync(request.Identifier);
                if (exchangeItem != null)
                {
                    response.Add(exchangeItem);
                }
            }
            else if (request.Filter != null)
            {
                // Filtered results go through the shared IExchange service, while single lookups
                // use IExchangeReader.
                var exchanges = await exchange.GetExchangesAsync(request.Filter);
                if (exchanges != null && exchanges.Count > 0)
                {
                    // Order by create date
                    exchanges = exchanges.OrderByDescending(nn => nn.CreateTime).ToList();
                    exchanges.ForEach(e => response.Add(e));
                }
            }

            // subscribe to Exchange updated events
            if (string.Equals(Constants.EventingStatus, "ON", System.StringComparison.InvariantCultureIgnoreCase))
            {
                // GetService is used rather than GetRequiredService, so a missing events
                // controller just skips the subscription.
                var eventsController = ApplicationRegistry.GetService<IEventsController>();
                if (eventsController != null)
                {
                    // Only the exchanges in this response are passed, so the subscriptions follow
                    // what the UI is currently showing.
                    await eventsController.SetSubscribeStatusForCachedExchanges(response.Exchanges.ToList());
                }
            }

            return new MessageBundle(response);
        }

        #endregion
    }
}
