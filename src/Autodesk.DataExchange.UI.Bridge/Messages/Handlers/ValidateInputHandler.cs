/*
 * Handles "ValidateInputRequest" messages. It finds a form that was created earlier by its id and
 * passes the updated descriptor to the form's HandleInputUpdatedAsync. It then replies with a
 * response built from that form. A wrong message type or an unknown form id throws
 * ArgumentException.
 */
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class ValidateInputHandler : BaseMessageHandler
    {
        private readonly ICustomFormFactory factory;
        private readonly IServiceRequestHandler handler;

        internal ValidateInputHandler(IApplicationRegistry registry) : base(
            "ValidateInputRequest", registry)
        {
            factory = registry.GetRequiredService<ICustomFormFactory>();
        }

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            if (message is not ValidateInputRequest input)
            {
                throw new ArgumentException("Invalid message type: " + message.MessageType);
            }

            // Only forms created earlier through the factory are found. With
            // DefaultCustomFormFactory this is always null, so the request always throws.
            var form = factory.GetExistingForm(input.FormId);
            if (form == default)
            {
                throw new ArgumentException("Form with ID '" + input.FormId + "' not found");
            }

            // The boolean result is not checked; the response is built from the form whether the
            // update and refresh succeeded or not.
            await form.HandleInputUpdatedAsync(input.Descriptor);

            var response = new ValidateInputResponse(message, form);
            return new MessageBundle(response);
        }
    }
}
