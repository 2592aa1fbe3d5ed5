// Part of the host example (stands in for the connector UI's custom forms): the web UI opens a custom form (advanced create or
// load options) with GetCustomFormRequest and sends each value the user picks with ValidateInputRequest; the form keeps the
// values until the create or load request commits it. These, and the web UI's other requests (SendAsync), are sent here
// in-process through the bridge's transport server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.Core;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;
using Autodesk.DataExchange.UI.Messages;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace InventorHost
{
    public sealed class ConnectorForms
    {
        private readonly ITransportServer server;

        public ConnectorForms(IInteropBridge bridge)
        {
            server = ((InteropBridge)bridge).GetApplicationRegistry().GetRequiredService<ITransportServer>();
        }

        /// <summary>Opens the form and sets its inputs one after the other (a selector's choice or a text field's value); returns the inputs the form then shows.</summary>
        public async Task<List<IInputDescriptor>> SetAsync(string formId, params (string input, string value)[] values)
        {
            IFormDescriptor form = await OpenAsync(formId);
            foreach (var (input, value) in values)
            {
                IInputDescriptor descriptor = form?.InputDescriptors.FirstOrDefault(d => d.Id == input)
                    ?? throw new InvalidOperationException($"The form {formId} shows no input '{input}'.");
                if (descriptor is SelectorDescriptor selector)
                {
                    selector.Selected = new List<string> { value };
                }
                else
                {
                    ((TextFieldDescriptor)descriptor).Value = value;
                }
                await SendAsync<ValidateInputResponse>(new ValidateInputRequest { FormId = formId, Descriptor = descriptor });
                form = await OpenAsync(formId); // inputs may come and go with a choice
            }
            return form?.InputDescriptors ?? new List<IInputDescriptor>();
        }

        private async Task<IFormDescriptor> OpenAsync(string formId)
        {
            return (await SendAsync<GetCustomFormResponse>(new GetCustomFormRequest { FormId = formId })).Form;
        }

        /// <summary>Sends a request of the web UI and waits for its answer; an error answer is thrown with its message.</summary>
        internal async Task<T> SendAsync<T>(BaseRequest request) where T : BaseResponse
        {
            request.MessageId = Guid.NewGuid().ToString();
            request.MessageType = request.GetType().Name;
            await server.DispatchRequestAsync(request);
            BaseResponse response = await server.WaitForResponseAsync(request.MessageId, 60000);
            return response as T ?? throw new InvalidOperationException((response as ExceptionThrownResponse)?.Message ?? $"No answer to {request.MessageType}.");
        }
    }
}
