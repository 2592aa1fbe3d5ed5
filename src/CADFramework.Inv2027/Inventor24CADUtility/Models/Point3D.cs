/*
 * Mutable 3D coordinate triple. The constructor sets all three values, and each can be changed
 * later.
 */
namespace Inventor24CADUtility.Models
{
    public class Point3D
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public Point3D(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }
    }
}
