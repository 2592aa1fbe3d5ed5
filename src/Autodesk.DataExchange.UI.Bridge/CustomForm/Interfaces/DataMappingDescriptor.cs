using System.Collections.Generic;

namespace Autodesk.DataExchange.UI.CustomForm.Interfaces
{
    /// <summary>
    /// Extends the base InputDescriptor to add data mapping specific properties.
    /// </summary>
    public interface IDataMappingDescriptor : IInputDescriptor
    {
        /// <summary>
        /// Source Header
        /// </summary>
        string SourceHeader { get; }

        /// <summary>
        /// Source Values
        /// </summary>
        List<string> SourceValues { get; set; }

        /// <summary>
        /// Target Header
        /// </summary>
        string TargetHeader { get; }

        /// <summary>
        /// Mapping Data
        /// </summary>
        Dictionary<string, string> CustomMapping { get; set; }
    }
}
