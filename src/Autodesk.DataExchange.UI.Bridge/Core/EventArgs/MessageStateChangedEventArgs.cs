using System;
using Autodesk.DataExchange.UI.Core.Enums;

namespace Autodesk.DataExchange.UI.Core.EventArgs
{
    /// <summary>
    /// Event triggered when a message state changes.
    /// </summary>
    public class MessageStateChangedEventArgs :
        global::System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageStateChangedEventArgs" /> class.
        /// </summary>
        public MessageStateChangedEventArgs(string message, MessageState state)
        {
            // The message is kept as text. State tells whether it was only received or already
            // processed, with None as the default.
            this.Message = message;
            this.State = state;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the message transmission state.
        /// </summary>
        public MessageState State { get; private set; }
    }
}
