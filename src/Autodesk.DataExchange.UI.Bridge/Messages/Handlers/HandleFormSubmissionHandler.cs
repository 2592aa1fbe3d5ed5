/*
 * Passes a form submission from the UI on to the custom form it belongs to, found by form ID
 * through the custom form factory. The request's commit flag is forwarded unchanged. The UI gets a
 * true response unless the message type is wrong or the form's handler throws.
 */
using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Messages.Requests;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class HandleFormSubmissionHandler : BaseMessageHandler
    {
        private readonly ICustomFormFactory factory;

        internal HandleFormSubmissionHandler(IApplicationRegistry registry) : base(HandleFormSubmissionRequest.GetMessageType(), registry)
        {
            factory = registry.GetRequiredService<ICustomFormFactory>();
        }

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            if (message is not HandleFormSubmissionRequest request)
            {
                throw new ArgumentException($"Invalid message type: {message.MessageType}");
            }

            var form = factory.GetExistingForm(request.FormId);
            if (form == null)
            {
                // An unknown form ID is not an error here: nothing is submitted and the request is
                // still answered with true.
                return new MessageBundle(new SimpleBooleanResponse(message, true));
            }
            
            // Awaited so that an exception from the form reaches the caller instead of a true
            // response.
            await form.HandleFormSubmissionAsync(request.Commit);
            return new MessageBundle(new SimpleBooleanResponse(message, true));
        }
    }
} 
