// Stands in for Autodesk Inventor's transient geometry (part of the Inventor stand-in): points, vectors,
// 4x4 matrices and the 3D curves of sketch entities, computed in plain double arithmetic. Lengths are in
// centimetres, Inventor's internal unit.
using System;

namespace Inventor.StandIn
{
    public class TransientGeometryObject : TransientGeometry
    {
        public Matrix CreateMatrix()
        {
            return new MatrixObject();
        }

        public Point CreatePoint(double XCoord = 0, double YCoord = 0, double ZCoord = 0)
        {
            return new PointObject(XCoord, YCoord, ZCoord);
        }

        public Point2d CreatePoint2d(double XCoord = 0, double YCoord = 0)
        {
            return new Point2dObject(XCoord, YCoord);
        }

        public UnitVector2d CreateUnitVector2d(double XCoord = 1, double YCoord = 0)
        {
            double length = Math.Sqrt(XCoord * XCoord + YCoord * YCoord);
            if (length < 1e-12)
            {
                throw ComError.InvalidArgument("A unit vector cannot have zero length.");
            }
            return new UnitVector2dObject(XCoord / length, YCoord / length);
        }

        public Vector CreateVector(double XCoord = 0, double YCoord = 0, double ZCoord = 0)
        {
            return new VectorObject(XCoord, YCoord, ZCoord);
        }
    }

    public class PointObject : Point
    {
        public PointObject(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// X, Y and Z are read-only in this stub and fixed when the point is built, whereas
        /// Inventor's Point lets each coordinate be set.
        /// </summary>
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public void GetPointData(ref double[] Coords)
        {
            Coords = new[] { X, Y, Z };
        }

        public static PointObject operator +(PointObject p, VectorObject v) => new PointObject(p.X + v.X, p.Y + v.Y, p.Z + v.Z);

        internal VectorObject Minus(Point other) => new VectorObject(X - other.X, Y - other.Y, Z - other.Z);
    }

    public class Point2dObject : Point2d
    {
        public Point2dObject(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// X and Y are read-only here, unlike Inventor's Point2d, whose coordinates can be set.
        /// </summary>
        public double X { get; }
        public double Y { get; }

        public void GetPointData(ref double[] Coords)
        {
            Coords = new[] { X, Y };
        }
    }

    public class UnitVector2dObject : UnitVector2d
    {
        internal UnitVector2dObject(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    /// <summary>A vector; also the unit vector Inventor hands out for directions and normals.</summary>
    public class VectorObject : Vector, UnitVector
    {
        public VectorObject(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// The components are read-only in this stub, whereas Inventor's Vector lets X, Y and Z be
        /// set.
        /// </summary>
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        internal double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        internal VectorObject Unit()
        {
            double length = Length;
            return length < 1e-12 ? new VectorObject(0, 0, 0) : this * (1 / length);
        }

        internal double Dot(VectorObject other) => X * other.X + Y * other.Y + Z * other.Z;

        internal VectorObject Cross(VectorObject other)
        {
            return new VectorObject(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }

        public UnitVector CrossProduct(UnitVector Vector)
        {
            return Cross(new VectorObject(Vector.X, Vector.Y, Vector.Z)).Unit();
        }

        public static VectorObject operator *(VectorObject v, double factor) => new VectorObject(v.X * factor, v.Y * factor, v.Z * factor);

        public static VectorObject operator +(VectorObject a, VectorObject b) => new VectorObject(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    }

    /// <summary>A 4x4 matrix kept row by row; the translation is in column 4.</summary>
    public class MatrixObject : Matrix
    {
        internal double[] Cells = Identity();

        internal static double[] Identity()
        {
            return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        internal MatrixObject Copy()
        {
            return new MatrixObject { Cells = (double[])Cells.Clone() };
        }

        public void GetMatrixData(ref double[] MatrixData)
        {
            MatrixData = (double[])Cells.Clone();
        }

        public void PutMatrixData(ref double[] MatrixData)
        {
            if (MatrixData == null || MatrixData.Length != 16)
            {
                throw ComError.InvalidArgument("A matrix needs 16 values.");
            }
            Cells = (double[])MatrixData.Clone();
        }

        public void PostMultiplyBy(Matrix Matrix)
        {
            Cells = Multiply(Cells, ((MatrixObject)Matrix).Cells);
        }

        /// <summary>
        /// Only the setter of Cell exists in this stub, while Inventor's Matrix.Cell can also be
        /// read. Row and column are 1-based as in Inventor, so row 2, column 4 writes Cells[7], the
        /// Y translation.
        /// </summary>
        public void set_Cell(int Row, int Column, double Value)
        {
            Cells[(Row - 1) * 4 + (Column - 1)] = Value;
        }

        public void SetToRotation(double Angle, Vector Axis, Point Center)
        {
            var axis = new VectorObject(Axis.X, Axis.Y, Axis.Z).Unit();
            double c = Math.Cos(Angle), s = Math.Sin(Angle), t = 1 - c;
            double x = axis.X, y = axis.Y, z = axis.Z;
            double[] r =
            {
                t * x * x + c, t * x * y - s * z, t * x * z + s * y,
                t * x * y + s * z, t * y * y + c, t * y * z - s * x,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c
            };
            Cells = Identity();
            for (int row = 0; row < 3; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    Cells[row * 4 + column] = r[row * 3 + column];
                }
                double[] centre = { Center.X, Center.Y, Center.Z };
                Cells[row * 4 + 3] = centre[row] - (r[row * 3] * centre[0] + r[row * 3 + 1] * centre[1] + r[row * 3 + 2] * centre[2]);
            }
        }

        public void SetTranslation(Vector Translation, bool ResetRotation = false)
        {
            if (ResetRotation)
            {
                Cells = Identity();
            }
            Cells[3] = Translation.X;
            Cells[7] = Translation.Y;
            Cells[11] = Translation.Z;
        }

        internal PointObject Transform(Point p)
        {
            double[] m = Cells;
            return new PointObject(
                m[0] * p.X + m[1] * p.Y + m[2] * p.Z + m[3],
                m[4] * p.X + m[5] * p.Y + m[6] * p.Z + m[7],
                m[8] * p.X + m[9] * p.Y + m[10] * p.Z + m[11]);
        }

        internal static double[] Multiply(double[] a, double[] b)
        {
            var product = new double[16];
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 4; column++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        product[row * 4 + column] += a[row * 4 + k] * b[k * 4 + column];
                    }
                }
            }
            return product;
        }
    }

    public class LineSegmentObject : LineSegment
    {
        internal LineSegmentObject(PointObject start, PointObject end)
        {
            StartPoint = start;
            EndPoint = end;
            Direction = end.Minus(start).Unit();
        }

        public UnitVector Direction { get; }
        public Point EndPoint { get; }
        public Point StartPoint { get; }
    }

    public class CircleObject : Circle
    {
        internal CircleObject(PointObject center, VectorObject normal, double radius)
        {
            Center = center;
            Normal = normal;
            Radius = radius;
        }

        public Point Center { get; }
        public UnitVector Normal { get; }
        public double Radius { get; }
    }

    public class Arc3dObject : Arc3d
    {
        internal Arc3dObject(PointObject center, VectorObject normal, PointObject start, double sweepAngle)
        {
            Center = center;
            Normal = normal;
            StartPoint = start;
            SweepAngle = sweepAngle;
        }

        public Point Center { get; }
        public UnitVector Normal { get; }
        public Point StartPoint { get; }
        public double SweepAngle { get; }
    }

    public class EllipseFullObject : EllipseFull
    {
        internal EllipseFullObject(PointObject center, VectorObject majorAxis, double minorMajorRatio, VectorObject normal)
        {
            Center = center;
            MajorAxisVector = majorAxis;
            MinorMajorRatio = minorMajorRatio;
            Normal = normal;
        }

        public Point Center { get; }
        public Vector MajorAxisVector { get; }
        public double MinorMajorRatio { get; }
        public UnitVector Normal { get; }
    }
}
