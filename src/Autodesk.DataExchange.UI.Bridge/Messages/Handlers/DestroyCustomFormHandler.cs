/*
 * Handles a UI request to tear down a custom form: it checks the message type, asks the
 * custom-form factory to destroy the form with the given id, and replies with a true boolean
 * response. The work is synchronous, so the result is returned as an already-completed task.
 */
using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class DestroyCustomFormHandler : BaseMessageHandler
    {
        #region Fields and constructor

        private readonly ICustomFormFactory factory;

        internal DestroyCustomFormHandler(IApplicationRegistry registry)
            : base(DestroyCustomFormRequest.DestroyCustomFormRequestStr, registry)
        {
            factory = registry.GetRequiredService<ICustomFormFactory>();
        }

        #endregion

        #region Internal methods

        protected override Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            //Validate input message
            var message = bundle.Message;
            if (!(message is DestroyCustomFormRequest request))
            {
                // A wrong message type throws before the factory is touched.
                throw new Exception("Invalid message type: " + message.MessageType);
            }

            // Destroy the form
            factory.Destroy(request.FormId);

            //Return default boolean response
            return Task.FromResult(new MessageBundle(new SimpleBooleanResponse(message, true)));
        }

        #endregion
    }
}
