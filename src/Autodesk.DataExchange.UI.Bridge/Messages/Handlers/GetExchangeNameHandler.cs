/*
 * Returns the exchange name supplied by the host. It asks the registered host data provider for
 * the name and wraps it in a GetExchangeNameResponse.
 */
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class GetExchangeNameHandler : BaseMessageHandler
    {
        private readonly IHostDataProvider hostingDataProvider;

        internal GetExchangeNameHandler(IApplicationRegistry registry)
            : base("GetExchangeNameRequest", registry)
        {
            hostingDataProvider = registry.GetRequiredService<IHostDataProvider>();
        }

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var exchangeName = await hostingDataProvider.GetExchangeNameAsync();

            return new MessageBundle(
                new GetExchangeNameResponse(bundle.Message, exchangeName));
        }
    }
}
