using System.Windows.Media.Media3D;

namespace InventorConnector.Helper
{
    /// <summary>
    /// For keeping track of units when sending XYZ proxies
    /// </summary>
    class XYZProxy
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public XYZProxy()
        {
            X = Y = Z = 0;
        }

        /// <summary>
        /// Constructor with given Point3D
        /// </summary>
        /// <param name="xyz"></param>
        public XYZProxy(Point3D xyz)
        {
            // Point3D is a struct, so its values are copied; later changes to the argument do not
            // affect this proxy.
            X = xyz.X;
            Y = xyz.Y;
            Z = xyz.Z;
        }

        /// <summary>
        /// Constructor with given parameters
        /// </summary>
        /// <param name="x">x value</param>
        /// <param name="y">y value</param>
        /// <param name="z">z value</param>
        public XYZProxy(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// The X value of a 3D point
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// The Y value of 3D point
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// The Z value of a 3D point
        /// </summary>
        public double Z { get; set; }

        /// <summary>
        /// Converts a XYZ proxy to be a Point3D object
        /// </summary>
        /// <returns>Point object</returns>
        public Point3D ToXYZ()
        {
            // Returns a fresh struct each time; changing it does not change the proxy.
            return new Point3D(X, Y, Z);
        }

        /// <summary>
        /// Overriden ToString method
        /// </summary>
        /// <returns>String containing X,Y, and Z values</returns>
        public override string ToString()
        {
            // Uses the current culture, so in a comma-decimal culture X=1.5, Y=2, Z=0 gives
            // "(1,5,2,0)".
            return string.Format("({0},{1},{2})", X, Y, Z);
        }
    }
}
