using Autodesk.DataExchange.SchemaObjects.Base;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents a reference component, typically used to link to external or internal objects or metadata.
    /// Contains identification and revision information for the referenced item.
    /// </summary>
    internal class ReferenceComponent : BaseComponent
    {
        /// <summary>
        /// Gets or sets the unique identifier of the referenced object or metadata.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the revision identifier of the referenced object or metadata.
        /// </summary>
        public string Revision { get; set; }
    }
}
