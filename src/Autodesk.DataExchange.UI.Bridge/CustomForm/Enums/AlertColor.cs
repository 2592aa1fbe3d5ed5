/*
 * Lowercase string values for alert severity; AlertDescriptor starts its Severity at Success, and
 * the property accepts any string.
 */
namespace Autodesk.DataExchange.UI.CustomForm.Enums
{
    /**
     * Styling severity colors for Alert descriptors.
     */
    public static class AlertColor
    {
        public static readonly string Info = "info";
        public static readonly string Success = "success";
        public static readonly string Warning = "warning";
        public static readonly string Error = "error";
    }
}
