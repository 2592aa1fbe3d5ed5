using Autodesk.DataExchange.UI.CustomForm.Enums;
using Autodesk.DataExchange.UI.CustomForm.Interfaces;

namespace Autodesk.DataExchange.UI.CustomForm.Descriptors
{
    /// <summary>
    /// Two-column mapping. Headers default to "Source" and "Target", and SourceValues starts empty
    /// and non-null.
    /// </summary>
    public class DataMappingDescriptor : BaseInputDescriptor, IDataMappingDescriptor
    {
        /// <summary>
        /// Gets or sets a header of a source column.
        /// </summary>
        public string SourceHeader { get; set; } = "Source";

        /// <summary>
        /// Gets or sets a header of a target column.
        /// </summary>
        public string TargetHeader { get; set; } = "Target";

        /// <summary>
        /// Gets or sets a list of source values.
        /// </summary>
        public List<string> SourceValues { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets a custom mapping of source values to target values.
        /// </summary>
        public Dictionary<string, string>? CustomMapping { get; set; }

        /// <summary>
        /// CustomMapping stays null until set, unlike SourceValues. InputType is fixed to
        /// DataMapping.
        /// </summary>
        public DataMappingDescriptor(string id) : base(id, Enums.InputType.DataMapping) { }
    }
}
