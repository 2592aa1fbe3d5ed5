/*
 * Identifiers for two kinds of custom form, usable as formId values for factories and forms.
 */
namespace Autodesk.DataExchange.UI.CustomForm.Enums
{

    public static class CustomFormId
    {
        public static readonly string AdvancedCreateOptions = "advanced-create-options";
        public static readonly string AdvancedLoadOptions = "advanced-load-options";
    }
}
