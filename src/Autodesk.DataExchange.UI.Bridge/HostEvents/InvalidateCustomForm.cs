/*
 * Event carrying one form id, sent under the message type "InvalidateCustomForm" with a fresh GUID
 * as its message id.
 */
using Autodesk.DataExchange.UI.HostEvents;

namespace Autodesk.DataExchange.UI.HostEvents
{
    internal class InvalidateCustomForm : BaseEvent
    {

        public string FormId { get; private set; } = String.Empty;

        public InvalidateCustomForm(string formId) : base("InvalidateCustomForm")
        {
            FormId=formId;
        }
    }
}
