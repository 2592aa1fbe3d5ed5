using Autodesk.DataExchange.SchemaObjects.Base;
using Autodesk.DataExchange.SchemaObjects.Geometry;
using Newtonsoft.Json;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents a geometry component in the Autodesk Data Exchange model schema.
    /// Contains the geometry data (such as a mesh or point cloud) associated with the design object.
    /// </summary>
    internal class GeometryComponent : BaseComponent
    {
        /// <summary>
        /// Gets or sets the geometry representation (e.g., mesh, wireframe, point cloud) of the design object.
        /// </summary>
        [JsonProperty]        
        internal GeometryWrapper Geometry { get; set; }

        /// <summary>
        /// Gets or sets the string to display the json of the asset in transaction file.
        /// </summary>
        [JsonProperty]
        internal string GeometryString { get; set; }
    }
}
