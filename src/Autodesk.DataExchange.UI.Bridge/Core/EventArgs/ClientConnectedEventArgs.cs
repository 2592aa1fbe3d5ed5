/*
 * Carries no data; raising the event is itself the signal that a client connected.
 */
namespace Autodesk.DataExchange.UI.Core.EventArgs
{
    using System;

    internal class ClientConnectedEventArgs :
        global::System.EventArgs
    {
        public ClientConnectedEventArgs()
        {
        }
    }
}
