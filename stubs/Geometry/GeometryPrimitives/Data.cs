// Stands in for Autodesk.GeometryPrimitives.Data and .Data.DX, the primitive geometry value types of Autodesk's
// geometry libraries (points, vectors, curves, containers, bodies). Plain classes with the members the SDK and the
// Inventor add-in (which writes sketch lines, circles, arcs, ellipses and points as primitives, and reads them back) call.
using System.Collections.Generic;

namespace Autodesk.GeometryPrimitives.Data
{
    /// <summary>Base of every primitive geometry.</summary>
    public abstract class Geometry
    {
    }

    public class Point3d
    {
        public Point3d()
        {
        }

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public class Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        /// <summary>The length of the vector.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public double Magnitude => System.Math.Sqrt(X * X + Y * Y + Z * Z);
    }

    /// <summary>The parameter interval of a curve (for a line: distances along its direction; for an arc: angles).</summary>
    public class ParamRange
    {
        public enum RangeType
        {
            /// <summary>The curve runs from <see cref="Low"/> to <see cref="High"/>.</summary>
            Open,
        }

        public ParamRange()
        {
        }

        public ParamRange(RangeType type, double low, double high)
        {
            Type = type;
            Low = low;
            High = high;
        }

        public RangeType Type { get; set; }
        public double Low { get; set; }
        public double High { get; set; }
    }

    /// <summary>Base of the curve primitives.</summary>
    public abstract class Curve : Geometry
    {
    }

    /// <summary>A line through <see cref="Position"/> along <see cref="Direction"/>, bounded by <see cref="Range"/>.</summary>
    public class Line : Curve
    {
        public Line(Point3d position, Vector3d direction)
        {
            Position = position;
            Direction = direction;
        }

        public Point3d Position { get; set; }
        public Vector3d Direction { get; set; }
        public ParamRange Range { get; set; }
    }

    /// <summary>Straight segments through a list of points.</summary>
    public class Polyline : Curve
    {
        public List<Point3d> Points { get; set; } = new List<Point3d>();
    }

    /// <summary>A circle (or, with a <see cref="Range"/> of angles, an arc); <see cref="Radius"/> points from the center to the start.</summary>
    public class Circle : Curve
    {
        public Point3d Center { get; set; }
        public Vector3d Normal { get; set; }
        public Vector3d Radius { get; set; }
        public ParamRange Range { get; set; }
    }

    /// <summary>An ellipse; <see cref="MajorRadius"/> points from the center along the major axis, the minor radius is its length times <see cref="RadiusRatio"/>.</summary>
    public class Ellipse : Curve
    {
        public Point3d Center { get; set; }
        public Vector3d Normal { get; set; }
        public Vector3d MajorRadius { get; set; }
        public double RadiusRatio { get; set; }
    }

    /// <summary>The geometry of a design point: its position.</summary>
    public class PointGeometry
    {
        public Point3d Position { get; set; }
    }
}

namespace Autodesk.GeometryPrimitives.Data.DX
{
    /// <summary>A single point of a design.</summary>
    public class DesignPoint : Geometry
    {
        public DesignPoint()
        {
        }

        public DesignPoint(Point3d position)
        {
            Geometry = new PointGeometry { Position = position };
        }

        public PointGeometry Geometry { get; set; }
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
