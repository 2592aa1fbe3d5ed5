// Stands in for Autodesk Inventor's planar sketches (part of the Inventor stand-in): sketches on work planes
// holding lines, circles, arcs, ellipses and points in 2D sketch coordinates (cm), each entity giving its
// 3D curve through the plane. Curves own the sketch points that define them, as in Inventor.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor.StandIn
{
    /// <summary>A work plane: an origin and two in-plane axes; sketch (u, v) maps to origin + u*X + v*Y.</summary>
    public class WorkPlaneObject : WorkPlane
    {
        internal WorkPlaneObject(string name, VectorObject xAxis, VectorObject yAxis)
        {
            Name = name;
            XAxis = xAxis;
            YAxis = yAxis;
        }

        public string Name { get; }
        internal VectorObject XAxis { get; }
        internal VectorObject YAxis { get; }
        internal VectorObject Normal => XAxis.Cross(YAxis);

        internal PointObject To3d(double u, double v)
        {
            return new PointObject(0, 0, 0) + (XAxis * u + YAxis * v);
        }

        internal VectorObject Direction3d(double u, double v)
        {
            return XAxis * u + YAxis * v;
        }
    }

    /// <summary>The three origin planes: 1 = YZ, 2 = XZ, 3 = XY.</summary>
    public class WorkPlanesObject : ItemList<WorkPlaneObject>, WorkPlanes
    {
        internal WorkPlanesObject() : base(plane => plane.Name)
        {
            Items.Add(new WorkPlaneObject("YZ Plane", new VectorObject(0, 1, 0), new VectorObject(0, 0, 1)));
            Items.Add(new WorkPlaneObject("XZ Plane", new VectorObject(1, 0, 0), new VectorObject(0, 0, -1)));
            Items.Add(new WorkPlaneObject("XY Plane", new VectorObject(1, 0, 0), new VectorObject(0, 1, 0)));
        }

        public WorkPlane this[object Index] => Find(Index);
    }

    public class PlanarSketchesObject : ItemList<PlanarSketchObject>, PlanarSketches
    {
        internal readonly ComponentDefinitionObject Definition;

        internal PlanarSketchesObject(ComponentDefinitionObject definition) : base(sketch => sketch.Name)
        {
            Definition = definition;
        }

        public PlanarSketch this[object Index] => Find(Index);

        public PlanarSketch Add(object PlanarEntity, bool UseFaceEdges = false)
        {
            // Only a work plane is accepted here, and UseFaceEdges is ignored; Inventor also takes
            // a planar face and can project that face's edges into the new sketch.
            if (!(PlanarEntity is WorkPlaneObject plane))
            {
                throw ComError.InvalidArgument("A sketch needs a work plane.");
            }
            int number = Items.Count + 1;
            while (Contains("Sketch" + number))
            {
                number++;
            }
            return Create("Sketch" + number, plane);
        }

        internal PlanarSketchObject Create(string name, WorkPlaneObject plane)
        {
            var sketch = new PlanarSketchObject(this, name, plane);
            Items.Add(sketch);
            Definition.Owner.Touch();
            return sketch;
        }
    }

    public class PlanarSketchObject : PlanarSketch
    {
        private readonly PlanarSketchesObject parent;
        private string name;
        private bool visible = true;

        internal PlanarSketchObject(PlanarSketchesObject parent, string name, WorkPlaneObject plane)
        {
            this.parent = parent;
            this.name = name;
            Plane = plane;
            SketchLines = new SketchLinesObject(this);
            SketchCircles = new SketchCirclesObject(this);
            SketchArcs = new SketchArcsObject(this);
            SketchEllipses = new SketchEllipsesObject(this);
            SketchPoints = new SketchPointsObject(this);
        }

        internal WorkPlaneObject Plane { get; }
        internal InventorDocument Owner => parent.Definition.Owner;

        public ObjectTypeEnum Type => ObjectTypeEnum.kPlanarSketchObject;

        public string Name
        {
            get => name;
            set
            {
                name = value;
                Owner.Touch();
            }
        }

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                Owner.Touch();
            }
        }

        /// <summary>True when a feature uses the sketch (set from the description file); such a sketch is not deleted.</summary>
        public bool Consumed { get; internal set; }

        /// <summary>
        /// Only stored in this stub, nothing reads it; in Inventor setting it holds back sketch
        /// recomputes until it is cleared.
        /// </summary>
        public bool DeferUpdates { get; set; }

        public SketchLines SketchLines { get; }
        public SketchCircles SketchCircles { get; }
        public SketchArcs SketchArcs { get; }
        public SketchEllipses SketchEllipses { get; }
        public SketchPoints SketchPoints { get; }

        internal SketchLinesObject Lines => (SketchLinesObject)SketchLines;
        internal SketchCirclesObject Circles => (SketchCirclesObject)SketchCircles;
        internal SketchArcsObject Arcs => (SketchArcsObject)SketchArcs;
        internal SketchEllipsesObject Ellipses => (SketchEllipsesObject)SketchEllipses;
        internal SketchPointsObject Points => (SketchPointsObject)SketchPoints;

        public void Delete()
        {
            if (Consumed)
            {
                throw ComError.Failed($"Sketch '{name}' is used by a feature.");
            }
            parent.Items.Remove(this);
            Owner.Touch();
        }

        /// <summary>
        /// A SketchPoint argument contributes only its position here, so the new curve gets fresh
        /// points of its own; in Inventor passing a sketch point joins the new curve to that
        /// existing point.
        /// </summary>
        internal Point2dObject Position(object point)
        {
            switch (point)
            {
                case Point2dObject p:
                    return p;
                case SketchPointObject sketchPoint:
                    return sketchPoint.Position;
                default:
                    throw ComError.InvalidArgument("Expected a Point2d or a SketchPoint.");
            }
        }

        internal PointObject To3d(Point2dObject p) => Plane.To3d(p.X, p.Y);

        /// <summary>Adds the sketch point that <paramref name="owner"/> is defined by (owner null: a free point).</summary>
        internal SketchPointObject AddPoint(Point2dObject position, object owner)
        {
            var point = new SketchPointObject(this, position, owner);
            Points.Items.Add(point);
            Owner.Touch();
            return point;
        }

        internal T AddCurve<T>(ItemList<T> list, T curve, params Point2dObject[] definingPoints) where T : class
        {
            list.Items.Add(curve);
            foreach (Point2dObject p in definingPoints)
            {
                AddPoint(p, curve);
            }
            return curve;
        }
    }

    public class SketchLinesObject : ItemList<SketchLineObject>, SketchLines
    {
        private readonly PlanarSketchObject sketch;

        internal SketchLinesObject(PlanarSketchObject sketch)
        {
            this.sketch = sketch;
        }

        public SketchLine AddByTwoPoints(object StartPoint, object EndPoint)
        {
            Point2dObject start = sketch.Position(StartPoint), end = sketch.Position(EndPoint);
            return sketch.AddCurve(this, new SketchLineObject(sketch, start, end), start, end);
        }
    }

    public class SketchLineObject : SketchLine
    {
        internal SketchLineObject(PlanarSketchObject sketch, Point2dObject start, Point2dObject end)
        {
            Start = start;
            End = end;
            Geometry3d = new LineSegmentObject(sketch.To3d(start), sketch.To3d(end));
        }

        internal Point2dObject Start { get; }
        internal Point2dObject End { get; }
        public LineSegment Geometry3d { get; }
    }

    public class SketchCirclesObject : ItemList<SketchCircleObject>, SketchCircles
    {
        private readonly PlanarSketchObject sketch;

        internal SketchCirclesObject(PlanarSketchObject sketch)
        {
            this.sketch = sketch;
        }

        public SketchCircle AddByCenterRadius(object CenterPoint, double Radius)
        {
            if (Radius <= 0)
            {
                throw ComError.InvalidArgument("The radius must be positive.");
            }
            Point2dObject center = sketch.Position(CenterPoint);
            return sketch.AddCurve(this, new SketchCircleObject(sketch, center, Radius), center);
        }
    }

    public class SketchCircleObject : SketchCircle
    {
        internal SketchCircleObject(PlanarSketchObject sketch, Point2dObject center, double radius)
        {
            Center = center;
            Radius = radius;
            Geometry3d = new CircleObject(sketch.To3d(center), sketch.Plane.Normal, radius);
        }

        internal Point2dObject Center { get; }
        internal double Radius { get; }
        public Circle Geometry3d { get; }
    }

    public class SketchArcsObject : ItemList<SketchArcObject>, SketchArcs
    {
        private readonly PlanarSketchObject sketch;

        internal SketchArcsObject(PlanarSketchObject sketch)
        {
            this.sketch = sketch;
        }

        /// <summary>A clockwise arc is kept as the counter-clockwise arc from its end to its start.</summary>
        public SketchArc AddByCenterStartEndPoint(object CenterPoint, object StartPoint, object EndPoint, bool CounterClockwise = true)
        {
            Point2dObject center = sketch.Position(CenterPoint), start = sketch.Position(StartPoint), end = sketch.Position(EndPoint);
            if (!CounterClockwise)
            {
                (start, end) = (end, start);
            }
            return sketch.AddCurve(this, new SketchArcObject(sketch, center, start, end), center, start, end);
        }
    }

    public class SketchArcObject : SketchArc
    {
        internal SketchArcObject(PlanarSketchObject sketch, Point2dObject center, Point2dObject start, Point2dObject end)
        {
            Center = center;
            Start = start;
            End = end;
            double from = Math.Atan2(start.Y - center.Y, start.X - center.X);
            double to = Math.Atan2(end.Y - center.Y, end.X - center.X);
            double sweep = to - from;
            while (sweep <= 0)
            {
                sweep += 2 * Math.PI;
            }
            Geometry3d = new Arc3dObject(sketch.To3d(center), sketch.Plane.Normal, sketch.To3d(start), sweep);
        }

        internal Point2dObject Center { get; }
        internal Point2dObject Start { get; }
        internal Point2dObject End { get; }
        public Arc3d Geometry3d { get; }
    }

    public class SketchEllipsesObject : ItemList<SketchEllipseObject>, SketchEllipses
    {
        private readonly PlanarSketchObject sketch;

        internal SketchEllipsesObject(PlanarSketchObject sketch)
        {
            this.sketch = sketch;
        }

        public SketchEllipse Add(object CenterPoint, UnitVector2d MajorAxisVector, double MajorRadius, double MinorRadius)
        {
            if (MajorRadius <= 0 || MinorRadius <= 0 || MinorRadius > MajorRadius)
            {
                throw ComError.InvalidArgument("An ellipse needs 0 < minor radius <= major radius.");
            }
            Point2dObject center = sketch.Position(CenterPoint);
            var axis = (UnitVector2dObject)MajorAxisVector;
            return sketch.AddCurve(this, new SketchEllipseObject(sketch, center, axis, MajorRadius, MinorRadius), center);
        }
    }

    public class SketchEllipseObject : SketchEllipse
    {
        internal SketchEllipseObject(PlanarSketchObject sketch, Point2dObject center, UnitVector2dObject axis, double majorRadius, double minorRadius)
        {
            Center = center;
            Axis = axis;
            MajorRadius = majorRadius;
            MinorRadius = minorRadius;
            Geometry3d = new EllipseFullObject(sketch.To3d(center), sketch.Plane.Direction3d(axis.X, axis.Y) * majorRadius, minorRadius / majorRadius, sketch.Plane.Normal);
        }

        internal Point2dObject Center { get; }
        internal UnitVector2dObject Axis { get; }
        internal double MajorRadius { get; }
        internal double MinorRadius { get; }
        public EllipseFull Geometry3d { get; }
    }

    public class SketchPointsObject : ItemList<SketchPointObject>, SketchPoints
    {
        private readonly PlanarSketchObject sketch;

        internal SketchPointsObject(PlanarSketchObject sketch)
        {
            this.sketch = sketch;
        }

        public SketchPoint Add(Point2d Point, bool HoleCenter = true)
        {
            // HoleCenter is ignored in this stub; in Inventor it marks the new point as a hole
            // center.
            return sketch.AddPoint(sketch.Position(Point), null);
        }
    }

    public class SketchPointObject : SketchPoint
    {
        internal SketchPointObject(PlanarSketchObject sketch, Point2dObject position, object owner)
        {
            Position = position;
            var owners = new SketchEntitiesEnumeratorObject();
            if (owner != null)
            {
                owners.Items.Add(owner);
            }
            OwnedBy = owners;
            // AttachedEntities is the same list as OwnedBy here, so a point reports only the curve
            // that created it; in Inventor it lists every sketch entity attached to the point.
            AttachedEntities = owners;
            Geometry3d = sketch.To3d(position);
        }

        internal Point2dObject Position { get; }
        public SketchEntitiesEnumerator OwnedBy { get; }
        public SketchEntitiesEnumerator AttachedEntities { get; }
        public Point Geometry3d { get; }
    }

    public class SketchEntitiesEnumeratorObject : ItemList<object>, SketchEntitiesEnumerator
    {
    }
}
