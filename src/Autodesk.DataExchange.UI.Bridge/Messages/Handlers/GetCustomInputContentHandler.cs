/*
 * Returns the content of one input field of a custom form. The form is looked up among the forms
 * the factory already holds, the content for the requested input id is read, and it comes back
 * split in two: the MIME type goes in the response message and the raw content goes in the
 * bundle's second argument.
 */
using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    internal class GetCustomInputContentHandler : BaseMessageHandler
    {
        #region Fields and constructor

        private readonly ICustomFormFactory factory;

        internal GetCustomInputContentHandler(IApplicationRegistry registry)
            : base(GetCustomInputContentRequest.GetCustomInputContentRequestStr, registry)
        {
            factory = registry.GetRequiredService<ICustomFormFactory>();
        }

        #endregion

        #region Internal methods

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            //Validate input message
            if (!(message is GetCustomInputContentRequest request))
            {
                // This handler throws ArgumentException for bad input, where most of the other
                // handlers use a plain Exception.
                throw new ArgumentException("Invalid message type: " + message.MessageType);
            }

            // It looks up only existing forms and creates none, so the form must have been created
            // earlier through the factory, or the lookup fails below.
            ICustomForm form = factory.GetExistingForm(request.FormId);
            if (form == null)
            {
                throw new ArgumentException($"Form with ID '{request.FormId}' not found");
            }

            var content = await form.GetInputContentAsync(request.InputId);
            // Only the MIME type goes in the message; the content itself travels as the bundle's
            // separate payload.
            return new MessageBundle(
                new GetCustomInputContentResponse(message, content.MimeType),
                   content.Content);
        }

        #endregion
    }
}
