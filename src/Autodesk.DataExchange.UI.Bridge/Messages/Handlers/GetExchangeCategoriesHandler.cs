/*
 * Fetches the category list for one exchange. It checks that the request has the right type and a
 * non-null identifier. It then requires the shared exchange service to be a BaseExchangeModel
 * whose Client is a Client instance, and asks that client for the categories. Distinct values are
 * copied into the response.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class GetExchangeCategoriesHandler : BaseMessageHandler
    {
        #region Fields and constructor

        private readonly IExchange exchange;

        internal GetExchangeCategoriesHandler(IApplicationRegistry registry)
            : base(GetExchangeCategoriesRequest.GetExchangeCategoriesRequestStr, registry)
        {
            exchange = registry.GetRequiredService<IExchange>();
        }

        #endregion

        #region Internal methods

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            //Validate input message
            if (!(message is GetExchangeCategoriesRequest request))
            {
                throw new Exception("Invalid message type: " + message.MessageType);
            }

            if (request.Identifier == null)
            {
                // The identifier is checked before the client, so a missing identifier is reported
                // even when no client is available.
                throw new ArgumentNullException(nameof(request.Identifier), "Data Exchange Identifier cannot be null");
            }

            var response = new GetExchangeCategoriesResponse(message);
            // The cast and the null check are combined: an exchange service of another type and a
            // model without a client produce the same error.
            if (!(exchange is BaseExchangeModel exchangeModel) || exchangeModel.Client == null)
            {
                throw new InvalidOperationException("Client instance is not available");
            }

            if (!(exchangeModel.Client is Client clientInstance))
            {
                throw new InvalidOperationException("Client instance is not of expected type");
            }

            var categoriesResponse = await clientInstance.GetExchangeCategoriesAsync(request.Identifier);

            // A failed call or a null value does not throw; the response is returned with no
            // categories.
            if (categoriesResponse is { IsSuccess: true, Value: not null })
            {
                // Distinct uses default equality for the category type, so duplicates returned by
                // the service reach the UI only once.
                response.AddRange(categoriesResponse.Value.Distinct());
            }
            
            return new MessageBundle(response);
        }

        #endregion
    }
}
