/*
 * Builds a custom form for the UI. It checks the message type, has the factory create the form for
 * the requested id, loads the form's input fields when a form was returned, and sends the form
 * back in a GetCustomFormResponse.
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
    internal class GetCustomFormHandler : BaseMessageHandler
    {
        #region Fields and constructor

        private readonly ICustomFormFactory factory;

        internal GetCustomFormHandler(IApplicationRegistry registry)
            : base(GetCustomFormRequest.GetCustomFormRequestStr, registry)
        {
            factory = registry.GetRequiredService<ICustomFormFactory>();
        }

        #endregion

        #region Internal methods

        protected override async Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            var message = bundle.Message;
            //Validate input message
            if (!(message is GetCustomFormRequest request))
            {
                throw new Exception("Invalid message type: " + message.MessageType);
            }

            // If the factory returns null, the field loading below is skipped and the null form is
            // still placed in the response rather than raising an error.
            ICustomForm instanceCustomForm = await factory.CreateAsync(request.FormId);

            // Get the user's inputs. but defer deserializing the content
            if (instanceCustomForm != null)
            {
                await instanceCustomForm.GetInputFieldsAsync(false);
            }

            return new MessageBundle(
                new GetCustomFormResponse(message, instanceCustomForm));
        }

        #endregion
    }
}
