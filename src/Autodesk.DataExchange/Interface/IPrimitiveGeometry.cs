using Autodesk.GeometryPrimitives.Data;

namespace Autodesk.DataExchange.Interface
{
    using Geometry = Autodesk.GeometryPrimitives.Data.Geometry;

    public interface IPrimitiveGeometry
    {
        /// <summary>
        /// Primitive Geometry of the element
        /// </summary>
        Geometry Geometry { get; set; }
    }
}
