/*
 * Carries no data; raising the event is itself the signal that a client disconnected.
 */
namespace Autodesk.DataExchange.UI.Core.EventArgs
{
    using System;

    internal class ClientDisconnectedEventArgs :
        global::System.EventArgs
    {
        public ClientDisconnectedEventArgs()
        {
        }
    }
}
