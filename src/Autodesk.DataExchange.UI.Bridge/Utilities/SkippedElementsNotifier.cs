/*
 * Shows an informational notification linking to a file of skipped elements; nothing is sent for a
 * null or empty path or a null bridge.
 */
using Autodesk.DataExchange.Resources.Properties;
using Autodesk.DataExchange.UI.Core.Enums;
using Autodesk.DataExchange.UI.Core.Interfaces;

namespace Autodesk.DataExchange.UI.Utilities
{
    using Resources = Autodesk.DataExchange.Resources.Properties.Resources;

    internal class SkippedElementsNotifier
    {
        public static void ShowNotification(string filePath, IInteropBridge? interopBridge)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                filePath = "file:///" + filePath;
                interopBridge?.SendNotification(Resources.SkippedElementMessage, Severity.Info, 5000, filePath, Resources.ViewSkippedElements);
            }
        }
    }
}
