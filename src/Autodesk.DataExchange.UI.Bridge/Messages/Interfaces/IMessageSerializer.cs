namespace Autodesk.DataExchange.UI.Messages.Interfaces
{
    /// <summary>
    /// Serializer interface to handle messages.
    /// </summary>
    internal interface IMessageSerializer
    {
        /// <summary>
        /// Serializes a message into a binary format to be sent over a WebSocket connection.
        /// </summary>
        byte[] Serialize(MessageBundle bundle);

        /// <summary>
        /// Deserializes a binary message into a structured message which conforms to <see cref="IMessage"/>.
        /// </summary>
        MessageBundle Deserialize(byte[] data);
    }
}
