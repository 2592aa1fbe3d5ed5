using System;

namespace Autodesk.DataExchange.UI.Core.EventArgs
{
    /// <summary>
    /// Event triggered after the binary server changes state (starts running).
    /// </summary>
    public class ServerStateChangedEventArgs :
        global::System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerStateChangedEventArgs" /> class.
        /// </summary>
        internal ServerStateChangedEventArgs(bool running, string connectionString)
        {
            this.IsRunning = running;
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// Gets a value indicating whether the server is running.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Gets the value indicating the server address which can be used to connect with it.
        /// </summary>
        public string ConnectionString { get; private set; }
    }
}
