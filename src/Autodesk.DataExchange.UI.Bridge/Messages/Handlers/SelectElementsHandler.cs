/*
 * Forwards a request to select the elements of one or more exchanges to the registered IExchange.
 * It answers with a true response once the selection call finishes.
 */
using System;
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
    /// Handles SelectElements request messages.
    /// </summary>
    internal class SelectElementsHandler : BaseMessageHandler
    {
        private readonly IExchange exchange;

        public SelectElementsHandler(IApplicationRegistry registry) : base(SelectElementsRequest.GetMessageType(), registry)
        {
            exchange = registry.GetRequiredService<IExchange>();
        }

        /// <summary>
        /// Handles select exchanges request messages.
        /// </summary>
        /// <param name="bundle"></param>
        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            // A message of any other type is rejected with its type in the error text.
            var request = message as SelectElementsRequest ?? throw new Exception($"Invalid message type: {message.MessageType}");
 
            // The request's exchange IDs are copied into a list before being handed to the
            // exchange.
            await exchange.SelectElementsAsync(request.ExchangeIds.ToList());
            // The reply is true whenever this line is reached; a failing selection surfaces as an
            // exception instead.
            return new MessageBundle(new SimpleBooleanResponse(bundle.Message, true));
        }
    }
}
