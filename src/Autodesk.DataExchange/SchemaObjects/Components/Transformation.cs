using Autodesk.DataExchange.SchemaObjects.Base;
using Autodesk.DataExchange.SchemaObjects.Math;

namespace Autodesk.DataExchange.SchemaObjects.Components
{
    /// <summary>
    /// Represents the transformation component for instance schema objects.
    /// Contains the transformation matrix that defines the translation, rotation, and scaling
    /// relative to the host coordinate system.
    /// </summary>
    internal class Transformation : BaseComponent
    {
        /// <summary>
        /// Gets or sets the transformation matrix for transforming from the instance's local coordinate system
        /// to the host's coordinate system.
        /// </summary>
        /// <remarks>
        /// This component is required for instance schema objects.
        /// </remarks>
        public Matrix4d MatrixRepresentation { get; set; }
    }
}
