/*
 * Names of descriptor input types. Each descriptor constructor passes one to its base.
 * InputDescriptorConverter matches the same literal strings when reading JSON, so renaming a value
 * means changing both places.
 */
namespace Autodesk.DataExchange.UI.CustomForm.Enums
{
    public static class InputType
    {
        public static readonly string Alert = "Alert";
        public static readonly string Checkbox = "Checkbox";
        public static readonly string Form = "Form";
        public static readonly string ImageViewer = "ImageViewer";
        public static readonly string Selector = "Selector";
        public static readonly string TextField = "TextField";
        public static readonly string Typography = "Typography";
        public static readonly string DataMapping = "DataMapping";
    }
}
