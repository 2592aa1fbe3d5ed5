/*
 * Event carrying a document name string under the message type "SetDocumentName", with a fresh
 * message id.
 */
using Autodesk.DataExchange.UI.HostEvents;

namespace Autodesk.DataExchange.UI.HostEvents
{
    internal class SetDocumentName : BaseEvent
    {

        public string DocumentName { get; private set; } = String.Empty;

        public SetDocumentName(string documentName) : base("SetDocumentName")
        {
            DocumentName=documentName;
        }
    }
}
