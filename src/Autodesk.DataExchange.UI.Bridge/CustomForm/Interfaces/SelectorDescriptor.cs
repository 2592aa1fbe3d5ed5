using System.Collections.Generic;
using Autodesk.DataExchange.UI.CustomForm.Descriptors;

namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Extends the base InputDescriptor to add selector-specific properties.
    /// </summary>
    public interface ISelectorDescriptor : IInputDescriptor
    {
        /// <summary>
        /// Placeholder text used when no other text is provided.
        /// </summary>
        string Placeholder { get; }

        /// <summary>
        /// Helper text.
        /// </summary>
        string HelperText { get; }

        /// <summary>
        /// Whether we display as an error.
        /// </summary>
        bool Error { get; }

        /// <summary>
        /// Whether the select supports multiple selection.
        /// </summary>
        bool Multiple { get; }

        /// <summary>
        /// List of selected options.
        /// </summary>
        List<string> Selected { get; }

        /// <summary>
        /// List of options to present to the user.
        /// </summary>
        List<LabeledOption> Options { get; }
    }
}
