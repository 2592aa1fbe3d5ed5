namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Base input descriptor.
    /// </summary>
    public interface IInputDescriptor
    {
        /// <summary>
        /// Unique ID used to identify this descriptor and control
        /// which instance of the object has been provided.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Type of UI element. Should be unique.
        /// </summary>
        string InputType { get; }

        /// <summary>
        /// String displayed as label.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// String displayed below the label.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// String displayed as tooltip.
        /// </summary>
        string Tooltip { get; }

        /// <summary>
        /// Whether the control has been disabled for input.
        /// </summary>
        bool Disabled { get; }

        /// <summary>
        /// Whether this field is required.
        /// </summary>
        bool Required { get; }

        /// <summary>
        /// Whether this field is read-only, but can be copied.
        /// </summary>
        bool ReadOnly { get; }

        /// <summary>
        /// Whether we need a gutter below.
        /// </summary>
        bool GutterBottom { get; }
    }
}
