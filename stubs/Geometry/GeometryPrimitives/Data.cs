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

    /// <summary>The parameter interval a bounded curve spans.</summary>
    public class ParamRange
    {
        public double Low { get; set; }
        public double High { get; set; }
    }

    /// <summary>A line through Position along Direction, bounded by Range (points Position + t * Direction).</summary>
    public class Line : Curve
    {
        public Point3d Position { get; set; }
        public Vector3d Direction { get; set; }
        public ParamRange Range { get; set; }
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
