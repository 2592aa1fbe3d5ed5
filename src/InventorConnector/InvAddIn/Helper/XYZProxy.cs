/*
 * Mutable holder of X, Y and Z doubles that converts to and from the WPF Point3D value type and
 * starts at the origin when no values are given.
 */
using System.Windows.Media.Media3D;

namespace InvAddIn.Helper
{
    internal class XYZProxy
    {
        public XYZProxy()
        {
            X = Y = Z = 0.0;
        }
        public XYZProxy(Point3D xyz)
        {
            this.X = xyz.X;
            this.Y = xyz.Y;
            this.Z = xyz.Z;
        }

        public XYZProxy(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Point3D ToXYZ()
        {
            return new Point3D(X, Y, Z);
        }

        /// <summary>
        /// Formats without spaces, using the current culture, e.g. (1.5,2,0).
        /// </summary>
        public override string ToString()
        {
            return $"({this.X},{this.Y},{this.Z})";
        }
    }
}
