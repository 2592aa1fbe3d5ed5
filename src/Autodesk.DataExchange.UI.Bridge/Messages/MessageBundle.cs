/*
 * Pairs one message with an optional byte payload that defaults to null; both are set in the
 * constructor and have no public setters.
 */
using Autodesk.DataExchange.UI.Messages.Interfaces;

namespace Autodesk.DataExchange.UI.Messages
{
    /// <summary>
    /// Represents a bundle of messages.
    /// </summary>
    internal class MessageBundle
    {
        internal MessageBundle(IMessage message, byte[] binaryPayload = null)
        {
            Message = message;
            BinaryPayload = binaryPayload;
        }

        internal IMessage Message { get; private set; }
        internal byte[] BinaryPayload { get; private set; }
    }
}
