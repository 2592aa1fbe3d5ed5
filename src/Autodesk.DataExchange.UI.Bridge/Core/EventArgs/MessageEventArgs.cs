/*
 * Wraps a parsed IMessage for the events raised when a message is received or processed.
 */
namespace Autodesk.DataExchange.UI.Core.EventArgs
{
    using Autodesk.DataExchange.UI.Messages.Interfaces;

    internal class MessageEventArgs :
        global::System.EventArgs
    {
        internal MessageEventArgs(IMessage message)
        {
            this.Message = message;
        }

        internal IMessage Message { get; private set; }
    }
}
