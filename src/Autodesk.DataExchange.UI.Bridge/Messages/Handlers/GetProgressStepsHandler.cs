/*
 * Returns the progress steps the UI should show for a named operation and marks that operation as
 * active. The request carries the operation as its description text, which is mapped back to an
 * Operation value. The steps come from the progress steps manager of the registered exchange
 * model's client.
 */
using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.ProgressManager.Utilities;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    /// <summary>
    /// Handles get progress steps request messages.
    /// </summary>
    internal class GetProgressStepsHandler : BaseMessageHandler
    {
        private IExchange exchangeModel = null;

        /// <summary>
        /// Constructor of <see cref="GetProgressStepsHandler"/>.
        /// </summary>
        /// <param name="registry"></param>
        internal GetProgressStepsHandler(IApplicationRegistry registry) : base(GetProgressStepsRequest.GetMessageType(), registry)
        {
            exchangeModel = registry.GetRequiredService<IExchange>();
        }

        /// <summary>
        /// Handles get progress steps request messages.
        /// </summary>
        /// <param name="bundle"></param>
        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            // A message of any other type is rejected with its type in the error text.
            var request = bundle.Message as GetProgressStepsRequest ?? throw new Exception($"Invalid message type: {bundle.Message.MessageType}");

            // The lookup is by description text, not by enum name; an unknown description yields
            // null and is rejected below.
            var descriptionAttribute = EnumExtensions.GetEnumFromDescription<Operation>(request.Operation);
            if (descriptionAttribute == null)
            {
                throw new Exception($"Invalid operation description: {request.Operation}");
            }

            var operation = descriptionAttribute.Value;
            var exchangeModelInstance = exchangeModel as BaseExchangeModel;
            // The registered IExchange must be a BaseExchangeModel for its client's progress steps
            // manager to be reached.
            var progressStepsManager = exchangeModelInstance!.Client.ProgressStepsManager;

            // The active operation is set on the manager held by the exchange model's client, so
            // it outlasts this request.
            progressStepsManager.SetActiveOperation(operation);
            var progressSteps = progressStepsManager.GetProgressStepsByOperation(operation);
            // The work is synchronous; Task.FromResult only wraps the result to fit the async
            // signature.
            return await Task.FromResult(new MessageBundle(new GetProgressStepsResponse(request, progressSteps)));
        }
    }
}
