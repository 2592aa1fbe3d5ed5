namespace Autodesk.DataExchange.UI.Messages.Interfaces
{
    /// <summary>
    /// Base message interface used for all messages.
    /// </summary>
    internal interface IMessage
    {
        /// <summary>
        /// Message ID is a unique itentifier.
        /// </summary>
        public string MessageId { get; }

        /// <summary>
        /// Message type.
        /// </summary>
        public string MessageType { get; }
    }
}
