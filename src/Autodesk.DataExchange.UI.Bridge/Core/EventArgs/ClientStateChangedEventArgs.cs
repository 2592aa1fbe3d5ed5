using System;

namespace Autodesk.DataExchange.UI.Core.EventArgs
{
    /// <summary>
    /// Event triggered when the client state changes.
    /// </summary>
    public class ClientStateChangedEventArgs :
        global::System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientStateChangedEventArgs" /> class.
        /// </summary>
        internal ClientStateChangedEventArgs(bool connected)
        {
            // True after a client connects, false after it disconnects; the private setter fixes
            // the value once constructed.
            this.IsConnected = connected;
        }

        /// <summary>
        /// Gets a value indicating whether the client connection state.
        /// </summary>
        public bool IsConnected { get; private set; }
    }
}
