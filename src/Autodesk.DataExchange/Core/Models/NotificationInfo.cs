#region Namespaces

using Autodesk.DataExchange.Core.Enums;
using System;

#endregion
namespace Autodesk.DataExchange.Core.Models
{
    /// <summary>
    /// A class that encapsulates the information specified in a notification
    /// delivered to consumers via the NotificationReceived event.
    /// </summary>
    public class NotificationInfo
    {
        /// <summary>
        /// Local time at which the notification is generated.
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Type of the notification.
        /// </summary>
        public NotificationType NotificationType { get; set; }
        /// <summary>
        /// A string that carries a text message indicating the details of events.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Sets the internal hyperlink. On clicking the linktext.
        /// </summary>
        internal string Link { get; set; }

        /// <summary>
        /// Sets the internal hyperlink text displayed.
        /// </summary>
        internal string LinkText { get; set; }
    }
}
