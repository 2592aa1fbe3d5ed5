/*
 * Plain data holder for a notification, with its time, type and text, plus an update download URL
 * kept internal to this assembly.
 */
using Autodesk.DataExchange.Core.Enums;
using System;

namespace Autodesk.DataExchange.UI.ViewModels
{
    [Obsolete("This class is deprecated and will be removed in v7.0. Use Autodesk.DataExchange.UI.Bridge instead. See migration guide: https://docs.example/dx-sdk/v6.2.0/developers_guide/overview/")]
    public class Notification
    {
        public DateTime DateTime { get; set; }
        public NotificationType NotificationType { get; set; }
        public string NotificationText { get; set; }
        internal string UpdateVersionDownloadUrl { get; set; }
    }
}
