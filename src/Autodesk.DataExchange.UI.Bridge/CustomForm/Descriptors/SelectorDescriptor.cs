using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    /// <summary>
    /// Input field describing a selector.
    /// </summary>
    public class SelectorDescriptor : BaseInputDescriptor, ISelectorDescriptor
    {
        /// <summary>
        /// Gets or sets a helper text of an input field.
        /// </summary>
        public string HelperText { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a placeholder of an input field.
        /// </summary>
        public string? Placeholder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an input field is in an error state.
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// Gets a list of selected IDs for selector input field.
        /// </summary>
        public List<string> Selected { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets a value indicating whether multiple items can be selected in an input field.
        /// </summary>
        public bool Multiple { get; set; }

        /// <summary>
        /// Gets a list of labeled options on an input field.
        /// </summary>
        public List<LabeledOption> Options { get; set; } = new List<LabeledOption>();

        /// <summary>
        /// Selected and Options start as empty, non-null lists, and Multiple starts false.
        /// HelperText defaults to an empty string, while Placeholder stays null. InputType is fixed
        /// to Selector.
        /// </summary>
        public SelectorDescriptor(string id) : base(id, Enums.InputType.Selector) { }
    }
}
