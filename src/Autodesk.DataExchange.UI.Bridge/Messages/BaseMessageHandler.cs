using Autodesk.DataExchange.UI.Core.Interfaces;
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages
{
    /// <summary>
    /// Abstract base class for message handlers.
    /// </summary>
    internal abstract class BaseMessageHandler : IMessageHandler
    {
        /// <summary>
        /// messageType must equal the MessageType of the BaseMessage subclass this handler answers.
        /// The registry supplies the handler's dependencies. Neither argument is checked for null.
        /// </summary>
        internal BaseMessageHandler(string messageType, IApplicationRegistry registry)
        {
            MessageType = messageType;
            ApplicationRegistry = registry;
        }

        /// <summary>
        /// Gets the string that represents the message handler.
        /// It has the same value as the MessageType property of the corresponding BaseMessage subclass.
        /// </summary>
        public string MessageType { get; private set; }

        /// <summary>
        /// Gets the application registry containing the dependencies required by the message handler to perform its operation.
        /// Ensures that the message handler has access to all the necessary dependencies.
        /// </summary>
        protected IApplicationRegistry ApplicationRegistry { get; private set; }

        /// <summary>
        /// Handles the asynchronous processing of a message bundle.
        /// </summary>
        /// <param name="bundle">The message bundle to handle.</param>
        /// <returns>
        /// A task
        /// representing the asynchronous operation. 
        /// It returns a MessageBundle representing the response to the request.
        /// </returns>
        public Task<MessageBundle> HandleAsync(MessageBundle bundle)
        {
            // Forwards without wrapping, so exceptions from HandleAsyncCore reach the caller
            // unchanged.
            return HandleAsyncCore(bundle);
        }

        /// <summary>
        /// Handles the asynchronous processing of a message bundle.
        /// </summary>
        /// <param name="bundle">The message bundle to handle.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the updated message bundle.</returns>
        protected abstract Task<MessageBundle> HandleAsyncCore(MessageBundle bundle);
    }
}
