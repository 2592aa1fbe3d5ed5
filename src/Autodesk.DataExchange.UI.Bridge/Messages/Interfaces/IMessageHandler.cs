namespace Autodesk.DataExchange.UI.Messages.Interfaces
{
    using Autodesk.DataExchange.UI.Messages;
    using System.Threading.Tasks;

    /// <summary>
    /// Each handler serves one MessageType, which for dispatched requests is the request class
    /// name. HandleAsync returns a reply bundle.
    /// </summary>
    internal interface IMessageHandler
    {
        /// <summary>
        /// Message type handled by the handler.
        /// </summary>
        string MessageType { get; }

        /// <summary>
        /// Handles the message based on the message type.
        /// </summary>
        /// <param name="bundle">  Message being handled.</param>
        /// <returns></returns>
        Task<MessageBundle> HandleAsync(MessageBundle bundle);
    }
}
