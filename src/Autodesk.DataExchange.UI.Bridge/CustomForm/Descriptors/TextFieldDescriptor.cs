/*
 * Describes a text-field input for a custom form; the constructor passes the id and
 * InputType.TextField to BaseInputDescriptor, and the settable properties carry display options
 * and the current value.
 */
using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    public class TextFieldDescriptor : BaseInputDescriptor, ITextFieldDescriptor
    {
        #region Properties
        /// <summary>
        /// Defaults to TextFieldType.Text when not set.
        /// </summary>
        public string TextFieldType { get; set;} = UI.CustomForm.Enums.TextFieldType.Text;
        public string Placeholder { get; set; }
        /// <summary>
        /// HelperText starts as an empty string, while Placeholder and Value start null.
        /// </summary>
        public string HelperText { get; set; } = string.Empty;
        public bool Multiline { get; set; }
        public int Rows { get; set; }
        public string Value { get; set; }
        
        #endregion Properties

        #region Constructor
        public TextFieldDescriptor(string id) : base(id, Enums.InputType.TextField)
        {
        }
        #endregion Constructor

        #region Public properties

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// Indicates whether the title should be displayed inline with the input field.
        /// </summary>
        public bool InlineTitle { get; set; } = false;

        #endregion Public properties

    }
}
