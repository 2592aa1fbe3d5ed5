using Autodesk.DataExchange.SchemaObjects.Components;

namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    /// <summary>
    /// Base class for all asset types in the Autodesk Data Exchange model schema.
    /// Represents a node with basic identification and classification information.
    /// </summary>
    internal class BaseAsset : Node
    {
        /// <summary>
        /// Gets or sets the object information component for the asset, providing identification and schema details.
        /// </summary>
        public Component ObjectInfo { get; set; }
    }
}
