/*
 * Converts geometry-primitive curves (lines, polylines, circles, ellipses and arcs) into entities
 * on an Inventor planar sketch. Each Create method checks or casts the incoming curve, projects
 * its 3D coordinates onto two sketch axes, scales them by unitValue and adds the entity through
 * the application's TransientGeometry. Errors are caught and logged, never rethrown, so one bad
 * curve does not stop the caller. CreateCircle hands partial circles to CreateArc, which picks the
 * in-plane axes from the normal and passes the angles to the private DrawArc.
 */
using System;
using Inventor;
using FDXApiService.Models;
using FDXApiService.Interfaces;
using InventorConnector;
using InventorConnector2027;
using Autodesk.GeometryPrimitives.Data;

namespace InvAddIn.ReadPrimitives
{
    public class ReadPrimitives
    {
        public void CreateLine(Autodesk.GeometryPrimitives.Data.Curve curve, PlanarSketch sketch, double unitValue)
        {
            try
            {
                // The "as" cast makes any curve that is not a Line, or a null sketch, a silent
                // no-op rather than an error.
                Autodesk.GeometryPrimitives.Data.Line line = curve as Autodesk.GeometryPrimitives.Data.Line;
                if (line != null && sketch != null)
                {
                    Autodesk.GeometryPrimitives.Data.Point3d startPoint = new Autodesk.GeometryPrimitives.Data.Point3d();
                    Autodesk.GeometryPrimitives.Data.Point3d endPoint = new Autodesk.GeometryPrimitives.Data.Point3d();

                    Autodesk.GeometryPrimitives.Data.ParamRange paramRange = line.Range;

                    double boundMax = paramRange.High;
                    double boundMin = paramRange.Low;
                    Autodesk.GeometryPrimitives.Data.Vector3d direction = line.Direction;

                    // Each endpoint is Position plus a range bound times Direction. For example,
                    // Position (1,0,0), Direction (0,2,0) and range 0..3 give a start of (1,0,0)
                    // and an end of (1,6,0).
                    startPoint.X = line.Position.X + boundMin * direction.X;
                    startPoint.Y = line.Position.Y + boundMin * direction.Y;
                    startPoint.Z = line.Position.Z + boundMin * direction.Z;

                    double endpointX = line.Position.X + boundMax * direction.X;
                    double endpointY = line.Position.Y + boundMax * direction.Y;
                    double endpointZ = line.Position.Z + boundMax * direction.Z;
                    endPoint = new Autodesk.GeometryPrimitives.Data.Point3d(endpointX, endpointY, endpointZ);

                    // Only X and Y reach the sketch, so Z is dropped. These coordinates go through
                    // ConvertToUnit, while every other method here multiplies by unitValue
                    // directly.
                    Inventor.Point2d start = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(startPoint.X.ConvertToUnit(unitValue), startPoint.Y.ConvertToUnit(unitValue));
                    Inventor.Point2d end = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(endPoint.X.ConvertToUnit(unitValue), endPoint.Y.ConvertToUnit(unitValue));
                    sketch.SketchLines.AddByTwoPoints(start, end);
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error("Error in CreateLine: " + ex.Message, ex.Message);
            }
        }
        public void CreatePolylineSegments(Autodesk.GeometryPrimitives.Data.Polyline polyline, PlanarSketch sketch, double unitValue)
        {
            if (polyline == null)
                return;

            // Consecutive points are paired, so n points give n-1 segments, and a polyline with
            // zero or one point adds nothing. Each segment has its own try/catch in
            // CreatePolyLine, so a failing segment does not stop the ones after it.
            for (int i = 0; i < polyline.Points.Count - 1; i++)
            {
                CreatePolyLine(polyline.Points[i], polyline.Points[i + 1], sketch, unitValue);
            }
        }
        public void CreatePolyLine(Autodesk.GeometryPrimitives.Data.Point3d startPoint, Autodesk.GeometryPrimitives.Data.Point3d endPoint, PlanarSketch sketch, double unitValue)
        {
            try
            {
                // A null sketch or endpoint skips this segment without logging anything.
                if (sketch != null && startPoint != null && endPoint != null)
                {
                    // Convert points to Point2d objects
                    Inventor.Point2d start = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(startPoint.X * unitValue, startPoint.Y * unitValue);
                    Inventor.Point2d end = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(endPoint.X * unitValue, endPoint.Y * unitValue);

                    // Add a new line segment to the sketch
                    sketch.SketchLines.AddByTwoPoints(start, end);    
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, "CreatePolyLine");
            }
        }

        public void CreateCircle(Autodesk.GeometryPrimitives.Data.Curve curve, PlanarSketch sketch, double unitValue)
        {
            try
            {
                // A direct cast is used here, not "as". A non-Circle curve therefore throws
                // InvalidCastException, which the catch below logs, while a null curve casts to
                // null and is skipped.
                var circle = (Autodesk.GeometryPrimitives.Data.Circle)curve;
                if (circle != null && sketch != null)
                {
                    var range = circle.Range;
                    var center = circle.Center;
                    // A parameter span of at least 2π is drawn as a full circle. For example, 0..π
                    // is shorter, so it is routed to CreateArc.
                    if (Math.Abs(range.High - range.Low) >= 2 * Math.PI)
                    {
                        // The radius is the length of the Radius vector, so its direction is
                        // ignored here.
                        var radius = circle.Radius.Magnitude;
                        // The normal must be exactly ±1 on an axis; the equality test has no
                        // tolerance. A normal along X maps the center's Y and Z to the sketch. A
                        // normal along Y maps X and Z. Any other normal maps X and Y.
                        bool isXNormal = circle.Normal.X == 1 || circle.Normal.X == -1;
                        bool isYNormal = circle.Normal.Y == 1 || circle.Normal.Y == -1;
                        var point = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d((isXNormal ? center.Y : center.X) * unitValue, ((isXNormal || isYNormal) ? center.Z : center.Y) * unitValue);
                        sketch.SketchCircles.AddByCenterRadius(point, radius * unitValue);
                    }
                    else
                    {
                        CreateArc(curve, sketch, unitValue);
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, "CreateCircle");
            }
        }

        public void CreateEllipse(Autodesk.GeometryPrimitives.Data.Curve curve, PlanarSketch sketch, double unitValue)
        {
            try
            {
                var ellipse = (Autodesk.GeometryPrimitives.Data.Ellipse)curve;

                if (ellipse != null && sketch != null)
                {
                    var center = ellipse.Center;

                    // Convert.ToInt32 rounds to the nearest integer before the test. Any component
                    // from about 0.5 to 1.5 in size therefore counts as axis-aligned, e.g. 0.9
                    // rounds to 1. This is looser than the exact comparison in CreateCircle.
                    bool isXNormal = Math.Abs(Convert.ToInt32(ellipse.Normal.X)) == 1;
                    bool isYNormal = Math.Abs(Convert.ToInt32(ellipse.Normal.Y)) == 1;
                    var centerPoint = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d((isXNormal ? center.Y : center.X) * unitValue, ((isXNormal || isYNormal) ? center.Z : center.Y) * unitValue);
                    var majorRadius = ellipse.MajorRadius;

                    // The major radius length is the magnitude of the MajorRadius vector, and the
                    // minor radius is that length times RadiusRatio. For example, (3,4,0) gives 5,
                    // and a ratio of 0.4 gives a minor radius of 2.
                    var magnitude = Math.Sqrt(Math.Pow(majorRadius.X, 2) + Math.Pow(majorRadius.Y, 2) + Math.Pow(majorRadius.Z, 2));
                    var minorRadiusRatio = ellipse.RadiusRatio * magnitude;

                    // The major-axis direction uses the same two components of MajorRadius that
                    // the center projection uses, so the axis and the center stay in the same
                    // sketch plane mapping.
                    if (isXNormal)
                    {
                        var unitVector = ConnectorInventorModel.InventorApp.TransientGeometry.CreateUnitVector2d(majorRadius.Y * unitValue, majorRadius.Z * unitValue);
                        sketch.SketchEllipses.Add(centerPoint, unitVector, magnitude * unitValue, minorRadiusRatio * unitValue);
                    }
                    else if (isYNormal)
                    {
                        var unitVector = ConnectorInventorModel.InventorApp.TransientGeometry.CreateUnitVector2d(majorRadius.X * unitValue, majorRadius.Z * unitValue);
                        sketch.SketchEllipses.Add(centerPoint, unitVector, magnitude * unitValue, minorRadiusRatio * unitValue);
                    }
                    else
                    {
                        var unitVector = ConnectorInventorModel.InventorApp.TransientGeometry.CreateUnitVector2d(majorRadius.X * unitValue, majorRadius.Y * unitValue);
                        sketch.SketchEllipses.Add(centerPoint, unitVector, magnitude * unitValue, minorRadiusRatio * unitValue);
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, "CreateEllipse");
            }
        }

        public void CreateArc(Autodesk.GeometryPrimitives.Data.Curve curve, PlanarSketch sketch, double unitValue)
        {
            try
            {
                if (curve == null || sketch == null)
                    return;
                // Attempt to cast to Circle type, which includes arcs
                Autodesk.GeometryPrimitives.Data.Circle arc = curve as Autodesk.GeometryPrimitives.Data.Circle;
                // Only Circle curves carry the center, radius vector and normal needed for an arc.
                // Any other curve type returns without logging.
                if (arc == null)
                    return;

                Autodesk.GeometryPrimitives.Data.Point3d arcCenter = arc.Center;
                Autodesk.GeometryPrimitives.Data.Vector3d arcRadius = arc.Radius;
                Autodesk.GeometryPrimitives.Data.Vector3d sketchNormal = arc.Normal;
                // Get the parameter range of the arc
                Autodesk.GeometryPrimitives.Data.ParamRange arcRange = arc.Range;

                if (arcRange == null)
                    return;

                // Z is tested first, then Y, then X, and each case picks the two in-plane
                // coordinates. The atan2 of the radius vector's in-plane components is the angle
                // at which parameter zero lies. For example, Radius (0,2,0) with normal (0,0,1)
                // gives a reference angle of π/2 and a radius of 2.
                if (sketchNormal.Z == 1 || sketchNormal.Z == -1)
                {
                    // The signed normal component is passed as normalDirection, which sets both
                    // the direction in which the parameters advance and the clockwise flag in
                    // DrawArc.
                    DrawArc(sketch, arcRange, sketchNormal.Z, arcRadius.Magnitude, arcCenter.X, arcCenter.Y, Math.Atan2(arcRadius.Y, arcRadius.X), unitValue);
                }
                else if (sketchNormal.Y == 1 || sketchNormal.Y == -1)
                {
                    DrawArc(sketch, arcRange, sketchNormal.Y, arcRadius.Magnitude, arcCenter.X, arcCenter.Z, Math.Atan2(arcRadius.Z, arcRadius.X), unitValue);
                }
                else if (sketchNormal.X == 1 || sketchNormal.X == -1)
                {
                    DrawArc(sketch, arcRange, sketchNormal.X, arcRadius.Magnitude, arcCenter.Y, arcCenter.Z, Math.Atan2(arcRadius.Z, arcRadius.Y), unitValue);
                }
                else
                {
                    // When the normal is not exactly ±1 on any axis, nothing is drawn, and the
                    // case is logged as information rather than as an error.
                    StandardAddInServer.Logger.Information("Sketch normal vector not aligned to any primary axis", "CreateArc");
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, "CreateArc");
            }
        }

        /// <summary>
        /// This public overload measures parameters from the sketch's +X axis by passing a
        /// reference angle of 0.
        /// </summary>
        public void DrawArc(PlanarSketch sketch,Autodesk.GeometryPrimitives.Data.ParamRange range, double normalDirection, double radius, double xLocation, double yLocation, double unitValue)
        {
            DrawArc(sketch, range, normalDirection, radius, xLocation, yLocation, 0.0, unitValue);
        }

        private void DrawArc(PlanarSketch sketch, Autodesk.GeometryPrimitives.Data.ParamRange range, double normalDirection, double radius, double xLocation, double yLocation, double referenceAngle, double unitValue)
        {
            try
            {
                if (range == null || sketch == null)
                    return;

                // When normalDirection is -1, parameters advance the opposite way from the
                // reference angle. For example, a reference of 0, a range of 0..π/2 and a
                // direction of +1 give angles 0 and π/2. A direction of -1 gives 0 and -π/2.
                var startAngle = referenceAngle + range.Low * normalDirection;
                var endAngle = referenceAngle + range.High * normalDirection;
                //Creating Geometry Elements
                var creatingGeometryElements = ConnectorInventorModel.InventorApp.TransientGeometry;
                //Create Center Point
                var centerPoint = creatingGeometryElements.CreatePoint2d(xLocation * unitValue, yLocation * unitValue);

                // Calculate the start and end points of the arc based on the start and end angles
                var startPoint = creatingGeometryElements.CreatePoint2d(
                    (xLocation + radius * Math.Cos(startAngle)) * unitValue,
                    (yLocation + radius * Math.Sin(startAngle)) * unitValue);
                // The radius is added before scaling, so radius and location are in the same
                // source units and the whole point is scaled once. For example, a center at (0,0),
                // radius 2 and an end angle of π/2 give (0, 2·unitValue).
                var endPoint = creatingGeometryElements.CreatePoint2d(
                    (xLocation + radius * Math.Cos(endAngle)) * unitValue,
                    (yLocation + radius * Math.Sin(endAngle)) * unitValue);
                var sketchArcs = sketch.SketchArcs;
                // A non-negative normalDirection sets the clockwise flag to true, and a negative
                // one sets it to false. The flag is passed unchanged to AddByCenterStartEndPoint
                // along with the computed start and end points.
                bool clockwise = (normalDirection >= 0) ? true : false;

                sketchArcs.AddByCenterStartEndPoint(centerPoint, startPoint, endPoint, clockwise);
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error(ex.Message, "DrawArc");
            }
        }

    }
}
