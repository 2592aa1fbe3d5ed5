using Inventor;

namespace Inventor24CADUtility.Models
{
    /// <summary>
    /// Provides utility methods for interacting with Inventor's sketch API.
    /// </summary>
    public static class InvSketchApi
    {
        /// <summary>
        /// Creates a point in the specified Inventor sketch at the given X and Y coordinates.
        /// </summary>
        /// <param name="X">The X-coordinate of the point.</param>
        /// <param name="Y">The Y-coordinate of the point.</param>
        /// <param name="application">The Inventor application instance.</param>
        /// <param name="sketch">The Inventor planar sketch where the point will be created.</param>
        public static void CreatePoint(double X, double Y, Inventor.Application application, PlanarSketch sketch)
        {
            // Coordinates are in the sketch's own 2D space and in Inventor database units
            // (centimeters), not in model space.
            Point2d point2d = application.TransientGeometry.CreatePoint2d(X, Y);
            // The true flag inserts the point as a hole center point, not a plain sketch point.
            sketch.SketchPoints.Add(point2d, true);
        }
    }
}
