/*
 * Handles "ViewExchangeOnWebRequest" messages. It converts the request's data exchange into an
 * ExchangeItem, passes it to the registered IExchange's ViewExchangeAsync and replies with a
 * boolean response.
 */
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Utilities;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class ViewExchangeOnWebHandler : BaseMessageHandler
    {
        IExchange exchange;

        internal ViewExchangeOnWebHandler(IApplicationRegistry registry) : base(
            "ViewExchangeOnWebRequest", registry)
        {
            exchange = registry.GetRequiredService<IExchange>();
        }


        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var data = (bundle.Message as ViewExchangeOnWebRequest)?.Params;
            var exchangeParam = new ExchangeItem();
            exchangeParam.FromDataExchange(data);
            await exchange.ViewExchangeAsync(exchangeParam);
            // The response is true whenever ViewExchangeAsync completes; if it throws, the
            // exception propagates and no response is built.
            return await Task.FromResult(new MessageBundle(new SimpleBooleanResponse(bundle.Message, true)));
        }
    }
}
