/*
 * Builds a shareable link for an exchange. The DataExchange in the request is converted to an
 * ExchangeItem, and ExchangeUrl.GetExchangeUrl turns it into a URL, which comes back in a
 * GetExchangeLinkResponse. No service is resolved and nothing awaits, so the result is a completed
 * task.
 */
using System.Threading.Tasks;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Helper;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Utilities;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class GetExchangeLinkHandler : BaseMessageHandler
    {
        #region Fields and constructor

        internal GetExchangeLinkHandler(IApplicationRegistry registry)
            : base(GetExchangeLinkRequest.GetExchangeLinkRequestStr, registry)
        {
        }

        #endregion

        #region Internal methods

        protected override Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            // The message type is not checked here; a message of another type gives null, which is
            // passed as is to FromDataExchange.
            var dataExchanger = (message as GetExchangeLinkRequest)?.Params;
            var exchangeItem = new ExchangeItem();
            exchangeItem.FromDataExchange(dataExchanger);
            // The URL is built only from the fields that FromDataExchange copied onto the item.
            var exchangeUrl = ExchangeUrl.GetExchangeUrl(exchangeItem);

            return Task.FromResult(new MessageBundle(
                new GetExchangeLinkResponse(message, exchangeUrl)));
        }

        #endregion
    }
}
