/*
 * Handles a cancel request from the UI by stopping the running exchange operation and recording
 * the cancellation in the insights session. If the shared exchange service is a BaseExchangeModel,
 * its operation is cancelled; then the current session is marked as cancelled, and the handler
 * always replies with a true boolean response.
 */
using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.BaseModels;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class CancelOperationHandler : BaseMessageHandler
    {
        #region Fields and constructor

        private IExchange exchangeModel;
        private readonly ISessionManager sessionManager;

        internal CancelOperationHandler(IApplicationRegistry registry)
            : base("CancelOperationRequest", registry)
        {
            exchangeModel = registry.GetRequiredService<IExchange>();
            sessionManager = registry.GetRequiredService<ISessionManager>();
        }

        #endregion

        #region Internal methods

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            //Validate input message
            if (!(bundle.Message is CancelOperationRequest request))
            {
                // Any other message type is rejected before anything is cancelled or marked.
                throw new Exception("Invalid message type: " + bundle.Message.MessageType);
            }

            // Cancel the operation
            if (exchangeModel is BaseExchangeModel model)
            {
                model.CancelOperation();
            }
            // This runs even when the model is of another type. The create handler checks
            // IsCurrentSessionCancelled so that it does not overwrite this state with an abort.
            sessionManager.SetCurrentSessionAsCancelled();

            return new MessageBundle(new SimpleBooleanResponse(request, true), null);
        }

        #endregion
    }
}
