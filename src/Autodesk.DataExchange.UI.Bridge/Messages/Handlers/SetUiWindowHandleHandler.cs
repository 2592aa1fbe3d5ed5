using System;
using System.Threading.Tasks;
using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Requests;
using Autodesk.DataExchange.UI.Messages.Responses;

namespace Autodesk.DataExchange.UI.Messages.Handlers
{
    /// <summary>
    /// The handler of <see cref="SetUiWindowHandleHandler"/>. It stores the UI window handle so
    /// that Connector can bring the UI window to the front when forms are shown.
    /// </summary>
    internal class SetUiWindowHandleHandler : BaseMessageHandler
    {
        /// <summary>
        /// Process manager used to store the window handle.
        /// </summary>
        private readonly IProcessManager processManager;

        /// <summary>
        /// Constructor of <see cref="SetUiWindowHandleHandler"/>.
        /// </summary>
        /// <param name="registry">Application registry.</param>
        internal SetUiWindowHandleHandler(IApplicationRegistry registry)
            : base(SetUiWindowHandleRequest.GetMessageType(), registry)
        {
            processManager = registry.GetRequiredService<IProcessManager>();
        }

        /// <summary>
        /// Handles SetUiWindowHandle request messages.
        /// </summary>
        /// <param name="bundle">Message bundle containing the request.</param>
        protected override Task<MessageBundle> HandleAsyncCore(MessageBundle bundle)
        {
            // A message of another type is not rejected as in the other handlers. Instead, it
            // resets the stored handle to IntPtr.Zero.
            var request = bundle.Message as SetUiWindowHandleRequest;
            processManager.UiWindowHandle = request != null ? request.UiWindowHandle : IntPtr.Zero;

            // No work here is asynchronous, so a completed task is returned. The reply is true
            // even when the handle was reset.
            return Task.FromResult<MessageBundle>(new MessageBundle(new SimpleBooleanResponse(bundle.Message, true)));
        }
    }
}
