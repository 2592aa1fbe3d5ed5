// Stand-in for System.Windows.Media.Media3D.Vector3D (WPF, PresentationCore) under Mono, which has no WPF: the plain value
// type with its constructor, components, cross product and normalization, which the add-in's primitive writer uses to
// compare sketch normals and to find a direction in a circle's plane.
namespace System.Windows.Media.Media3D
{
    public struct Vector3D
    {
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static Vector3D CrossProduct(Vector3D vector1, Vector3D vector2)
        {
            return new Vector3D(vector1.Y * vector2.Z - vector1.Z * vector2.Y,
                vector1.Z * vector2.X - vector1.X * vector2.Z,
                vector1.X * vector2.Y - vector1.Y * vector2.X);
        }

        /// <summary>
        /// Unlike WPF, there is no prescaling by the largest component, so components above about
        /// 1e154 overflow here.
        /// </summary>
        public void Normalize()
        {
            double length = Math.Sqrt(X * X + Y * Y + Z * Z);
            X /= length;
            Y /= length;
            Z /= length;
        }
    }
}
