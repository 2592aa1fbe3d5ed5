// Stands in for Autodesk.GeometryPrimitives.Data and .Data.DX, the primitive geometry value types of Autodesk's
// geometry libraries (points, vectors, curves, containers, bodies). Plain classes with the members the SDK calls.
using System.Collections.Generic;

namespace Autodesk.GeometryPrimitives.Data
{
    /// <summary>Base of every primitive geometry.</summary>
    public abstract class Geometry
    {
    }

    public class Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public class Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>Base of the curve primitives.</summary>
    public abstract class Curve : Geometry
    {
    }
}

namespace Autodesk.GeometryPrimitives.Data.DX
{
    /// <summary>A single point of a design.</summary>
    public class DesignPoint : Geometry
    {
    }

    /// <summary>A set of curves stored as one geometry.</summary>
    public class GeometryContainer : Geometry
    {
        public List<Curve> Curves { get; set; } = new List<Curve>();
    }

    /// <summary>A boundary-representation body.</summary>
    public class BRep : Geometry
    {
    }

    /// <summary>A mesh body.</summary>
    public class Mesh : Geometry
    {
    }
}
