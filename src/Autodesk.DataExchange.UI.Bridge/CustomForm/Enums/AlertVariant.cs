/*
 * Lowercase string values for an alert's display variant; AlertDescriptor sets Variant to Standard
 * by default, and the property accepts any string.
 */
namespace Autodesk.DataExchange.UI.CustomForm.Enums
{
    /**
     * Refer to https://mui.com/material-ui/api/alert/
     * for Variants styling options.
     */
    public static class AlertVariant
    {
        public static readonly string Standard = "standard";
        public static readonly string Filled = "filled";
        public static readonly string Outlined = "outlined";
        public static readonly string Clear = "clear";
    }
}
