using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    /// <summary>
    /// Fields shared by every input. Id and InputType can only be set by the constructor and stay
    /// fixed for the descriptor's lifetime.
    /// </summary>
    public class BaseInputDescriptor : IInputDescriptor
    {
        /// <summary>
        /// Gets an input identifier.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets an input field type.
        /// </summary>
        public string InputType { get; private set; }

        /// <summary>
        /// Gets or sets a title of an input field.
        /// </summary>
        public string? Title { get; set; }

        /// <summary>
        /// Gets or sets a description of an input field.
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// Gets or sets a tooltip for an input field.
        /// </summary>
        public string? Tooltip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an input field is disabled.
        /// </summary>
        public bool Disabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an input field is required.
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an input field is readonly.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether an input field has gutter bottom.
        /// </summary>
        public bool GutterBottom { get; set; }

        /// <summary>
        /// Protected, so only subclasses create descriptors. Each one passes its own InputType
        /// constant and does not let callers choose it.
        /// </summary>
        protected BaseInputDescriptor(string id, string inputType)
        {
            Id = id;
            InputType = inputType;
        }

    }
}
