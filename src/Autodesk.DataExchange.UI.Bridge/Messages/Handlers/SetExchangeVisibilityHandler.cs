/*
 * Shows or hides a set of exchanges on request from the UI. It passes their IDs and the requested
 * visibility flag to the registered IExchange and returns that call's boolean result to the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    /// <summary>
    /// Handles SetExchangeVisibility request messages.
    /// </summary>
    internal class SetExchangeVisibilityHandler : BaseMessageHandler
    {
        private readonly IExchange exchange;

        public SetExchangeVisibilityHandler(IApplicationRegistry registry) : base(SetExchangeVisibilityRequest.GetMessageType(), registry)
        {
            exchange = registry.GetRequiredService<IExchange>();
        }

        /// <summary>
        /// Handles set exchange visibility request messages.
        /// </summary>
        /// <param name="bundle"></param>
        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            var request = message as SetExchangeVisibilityRequest ?? throw new Exception($"Invalid message type: {message.MessageType}");

            // A missing ID list becomes an empty list, so the exchange is still called and decides
            // what an empty set means.
            var exchangeIds = request.ExchangeIds?.ToList() ?? new List<string>();   
            var success = await exchange.SetExchangeVisibilityAsync(exchangeIds, request.Visible);
            // Unlike the selection handler, the value reported is the exchange's own success flag,
            // so false reaches the UI as well.
            return new MessageBundle(new SimpleBooleanResponse(bundle.Message, success));
        }
    }
}
