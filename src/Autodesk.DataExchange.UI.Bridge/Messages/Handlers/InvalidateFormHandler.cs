/*
 * Refreshes a custom form's input fields when the UI reports it invalidated, and sends the form
 * back in the response. Unlike form submission, a form ID the factory does not know raises an
 * ArgumentException.
 */
using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.Messages.Requests;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class InvalidateFormHandler : BaseMessageHandler
    {
        private readonly ICustomFormFactory factory;

        internal InvalidateFormHandler(IApplicationRegistry registry) : base(InvalidateFormRequest.GetMessageType(), registry)
        {
            factory = registry.GetRequiredService<ICustomFormFactory>();
        }

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            if (message is not InvalidateFormRequest request)
            {
                throw new ArgumentException($"Invalid message type: {message.MessageType}");
            }

            var form = factory.GetExistingForm(request.FormId);
            if (form == null)
            {
                // The message names the missing form ID so the UI side can tell which form was
                // asked for.
                throw new ArgumentException($"Form with ID '{request.FormId}' not found");
            }

            // Called with invalidation set to true; the return value is not used, and the response
            // carries the form object itself as changed by this call.
            await form.GetInputFieldsAsync(invalidation: true);

            // Create and return response with the updated form
            return new MessageBundle(new InvalidateFormResponse(message, form));
        }
    }
} 
