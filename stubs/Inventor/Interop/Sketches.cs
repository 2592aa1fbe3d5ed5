// Stands in for Autodesk Inventor's COM API (namespace Inventor): planar sketches and their entities
// (lines, circles, arcs, ellipses, points). Only the members the Inventor add-in calls.
using System.Collections;

namespace Inventor
{
    public partial interface PlanarSketches
    {
        PlanarSketch Add(object PlanarEntity, bool UseFaceEdges = false);
    }

    public partial interface PlanarSketch : Sketch
    {
        bool Consumed { get; }
        bool DeferUpdates { get; set; }
    }

    public interface Sketch
    {
        string Name { get; set; }
        bool Visible { get; set; }
    }

    public interface SketchLines : IEnumerable
    {
        SketchLine AddByTwoPoints(object StartPoint, object EndPoint);
    }

    public interface SketchLine
    {
        LineSegment Geometry3d { get; }
    }

    public interface SketchCircles : IEnumerable
    {
        SketchCircle AddByCenterRadius(object CenterPoint, double Radius);
    }

    public interface SketchCircle
    {
        Circle Geometry3d { get; }
    }

    public interface SketchArcs : IEnumerable
    {
        SketchArc AddByCenterStartEndPoint(object CenterPoint, object StartPoint, object EndPoint, bool CounterClockwise = true);
    }

    public interface SketchArc
    {
        Arc3d Geometry3d { get; }
    }

    public interface SketchEllipses : IEnumerable
    {
        SketchEllipse Add(object CenterPoint, UnitVector2d MajorAxisVector, double MajorRadius, double MinorRadius);
    }

    public interface SketchEllipse
    {
        EllipseFull Geometry3d { get; }
    }

    public partial interface SketchPoint
    {
        Point Geometry3d { get; }
    }
}
