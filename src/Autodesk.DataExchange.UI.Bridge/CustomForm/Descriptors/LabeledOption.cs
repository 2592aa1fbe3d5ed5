namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    /// <summary>
    /// Descriptor for a label item.
    /// </summary>
    public class LabeledOption
    {
        /// <summary>
        /// Gets a label identifier.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets a label shown in the UI.
        /// </summary>
        public string Label { get; private set; }

        /// <summary>
        /// Gets or sets a tooltip for the option.
        /// </summary>
        public string? Tooltip { get; set; }

        /// <summary>
        /// Gets or sets a string expressing whether to group by certain parameters,
        /// such as user-owned types.
        /// </summary>
        public string? Group { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabeledOption"/> class.
        /// </summary>
        /// <param name="id">A unique identifiter associated with this labeled item.</param>
        /// <param name="label">Label shown in the UI.</param>
        public LabeledOption(string id, string label)
        {
            // Id and Label can only be set here. Tooltip and Group stay mutable after
            // construction. Both strings are stored as given, with no check for null or
            // duplicates.
            Id = id;
            Label = label;
        }
    }
}
