/*
 * Values for a text field's type, matching the names of the HTML input type attribute, with
 * DateTime mapped to "datetime-local".
 */
namespace Autodesk.DataExchange.UI.CustomForm.Enums
{
    public static class TextFieldType
    {
        public static readonly string Text = "text";
        public static readonly string Email = "email";
        public static readonly string Password = "password";
        public static readonly string Number = "number";
        public static readonly string Date = "date";
        public static readonly string DateTime = "datetime-local";
        public static readonly string Time = "time";
    }
}
