using Autodesk.DataExchange.UI.Messages;

namespace Autodesk.DataExchange.UI.HostEvents
{
    /// <summary>
    /// Base class for all future host events.
    /// </summary>
    internal abstract class BaseEvent : BaseMessage
    {
        /// <summary>
        /// Protected constructor ensures that consumers are forced to
        /// provide a typed event identifier that is used as the type
        /// when sent over the WebMessage pipeline.
        /// </summary>
        /// <param name="messageType">
        /// Name of the type being sent.
        /// </param>
        protected BaseEvent(string messageType)
        {
            // A fresh GUID per instance, so two events of the same type still get distinct
            // MessageIds.
            MessageId = Guid.NewGuid().ToString();
            MessageType = messageType;
        }


    }
}
