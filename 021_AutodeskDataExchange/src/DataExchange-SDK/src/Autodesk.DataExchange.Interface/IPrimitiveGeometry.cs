using Autodesk.GeometryPrimitives.Data;

namespace Autodesk.DataExchange.Interface
{
    public interface IPrimitiveGeometry
    {
        /// <summary>
        /// Primitive Geometry of the element
        /// </summary>
        Geometry Geometry { get; set; }
    }
}
