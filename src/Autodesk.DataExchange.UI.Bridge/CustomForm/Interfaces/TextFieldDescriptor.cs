namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Extends the base InputDescriptor to add text field specific properties.
    /// </summary>
    public interface ITextFieldDescriptor : IInputDescriptor
    {
        /// <summary>
        /// Text field type.
        /// </summary>
        string TextFieldType { get; }

        /// <summary>
        /// Placeholder text used when no other text is provided.
        /// </summary>
        string Placeholder { get; }

        /// <summary>
        /// Whether the textbox should support multiple lines
        /// or wrap text as necessary.
        /// </summary>
        bool Multiline { get; }

        /// <summary>
        /// Number of rows the textbox should display.
        /// </summary>
        int Rows { get; }

        /// <summary>
        /// Value within the textbox.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// Helper text.
        /// </summary>
        string HelperText { get; }

        /// <summary>
        /// Whether we display as an error.
        /// </summary>
        bool Error { get; }

        /// <summary>
        /// Whether the title is to be displayed in a compact way, i.e. next to the
        /// component.
        /// </summary>
        bool InlineTitle { get; }
    }
}
