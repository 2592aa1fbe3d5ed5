/*
 * Event carrying a notification message with its severity, display timeout and an optional link
 * and link text, sent under the type "SendNotification".
 */
using Autodesk.DataExchange.UI.HostEvents;
using Autodesk.DataExchange.UI.Core.Enums;

namespace Autodesk.DataExchange.UI.HostEvents
{
    internal class SendNotification : BaseEvent
    {

        public string? Message { get; private set; }

        public string? Severity { get; private set; }

        public int TimeoutMs { get; private set; } = -1;

        public string? Link { get; private set; }

        public string? LinkText { get; private set; }

        public SendNotification(string message, Severity severity, int timeoutMs = -1, string? link = null, string? linkText = null)
            : base("SendNotification")
        {
            Message = message;
            // The enum name is lowercased, so Severity.Success is sent as "success", the same
            // string as AlertColor.Success.
            Severity = severity.ToString().ToLower();
            TimeoutMs = timeoutMs;
            Link = link;
            LinkText = linkText;
        }
    }
}
