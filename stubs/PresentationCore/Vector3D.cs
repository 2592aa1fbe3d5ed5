// Stand-in for System.Windows.Media.Media3D.Vector3D (WPF, PresentationCore) under Mono, which has no WPF: the plain value
// type with its constructor and components, which the add-in's primitive writer compares sketch normals with.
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
    }
}
