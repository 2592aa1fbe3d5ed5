/*
 * Carries the raw bytes of a message from a client, before they are deserialized.
 */
namespace Autodesk.DataExchange.UI.Core.EventArgs
{
    internal class MessageReceivedEventArgs :
        global::System.EventArgs
    {
        private readonly byte[] message;

        internal MessageReceivedEventArgs(byte[] message)
        {
            // The reference is stored, not a copy of the array.
            this.message = message;
        }

        internal byte[] Message { get { return this.message; } }
    }
}
