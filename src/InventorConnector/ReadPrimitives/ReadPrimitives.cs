/*
 * Turns geometric primitives (lines, polylines, circles, arcs and ellipses) into entities of an
 * Inventor planar sketch by projecting their 3D coordinates onto a 2D plane and scaling them by a
 * unit factor. Each public Create method checks the curve's type and the inputs, rejects
 * non-finite or degenerate geometry with a log entry, and then calls the matching Inventor sketch
 * collection. CreateCircle passes partial circles to CreateArc, which picks a projection plane
 * from the circle's normal and passes the 2D centre, radius and reference angle to DrawArc. Every
 * method catches and logs its own exceptions, so one bad primitive does not stop the others.
 */
using Autodesk.GeometryPrimitives.Data;
using InventorConnector.FDXApiService.Models;
using Inventor;
using System;

namespace InventorConnector.ReadPrimitives
{
    public class ReadPrimitives
    {
        /// <summary>
        /// Squared so the check can compare squared distances without a square root; 1e-12 squared
        /// means two points closer than 1e-6 count as the same point.
        /// </summary>
        const double ZeroLengthToleranceSquared = 1e-12;
        /// <summary>
        /// Squared distance threshold for IsBelowMinimumDistance; 1e-20 squared corresponds to a
        /// distance of 1e-10.
        /// </summary>
        const double MinLineDistanceSquared = 1e-20;
        /// <summary>
        /// Compared against radii after they are multiplied by unitValue, so it applies in sketch
        /// units and not in source units.
        /// </summary>
        internal const double MinValidRadius = 1e-8;
        /// <summary>
        /// Compared against the raw parameter span of an arc's range, before any scaling.
        /// </summary>
        internal const double MinValidSweep = 1e-9;
        // Below this magnitude Inventor's CreateUnitVector2d throws E_INVALIDARG.
        internal const double MinAxisMagnitudeSquared = 1e-20;
        /// <summary>
        /// Treats NaN and both infinities as invalid, so a single overflowing coordinate is enough
        /// to reject a primitive.
        /// </summary>
        internal static bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);
        /// <summary>
        /// Compares the squared 2D distance with ZeroLengthToleranceSquared, for example (0,0) and
        /// (5e-7,5e-7) give 5e-13, which is below 1e-12, so they count as coincident.
        /// </summary>
        static bool ArePointsCoincident(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            return (dx * dx) + (dy * dy) < ZeroLengthToleranceSquared;
        }
        /// <summary>
        /// Same squared-distance test as ArePointsCoincident but with the much smaller
        /// MinLineDistanceSquared threshold.
        /// </summary>
        internal static bool IsBelowMinimumDistance(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            return (dx * dx) + (dy * dy) < MinLineDistanceSquared;
        }
        static bool AreCoordinatesFinite(double x1, double y1, double x2, double y2)
        {
            return IsFinite(x1) && IsFinite(y1) && IsFinite(x2) && IsFinite(y2);
        }
        /// <summary>
        /// Builds the two endpoints from the parametric line Position + t·Direction at the range's
        /// Low and High, then keeps only X and Y, so the line is projected onto the XY plane and Z
        /// is dropped.
        /// </summary>
        public void CreateLine(Curve curve, Inventor.PlanarSketch sketch, double unitValue)
        {
            try
            {
                // Any curve that is not a Line, or a null sketch, falls through and returns
                // without creating anything or logging.
                if (curve is Autodesk.GeometryPrimitives.Data.Line line && sketch != null)
                {
                    Point3d min = new Point3d();
                    Autodesk.GeometryPrimitives.Data.ParamRange intervalRange = line.Range;

                    double maxVal = intervalRange.High;
                    double minVal = intervalRange.Low;
                    Vector3d direction = line.Direction;

                    // The Low end of the range gives the point named min, for example Position
                    // (1,0,0), Direction (1,0,0) and range [0,4] give min (1,0,0).
                    min.X = line.Position.X + (minVal * direction.X);
                    min.Y = line.Position.Y + (minVal * direction.Y);
                    min.Z = line.Position.Z + (minVal * direction.Z);

                    // The High end of the range gives the point named max, despite the start
                    // prefix on these names; with the example above it is (5,0,0).
                    double startGlobalPointX = line.Position.X + (maxVal * direction.X);
                    double startGlobalPointY = line.Position.Y + (maxVal * direction.Y);
                    double startGlobalPointZ = line.Position.Z + (maxVal * direction.Z);

                    Point3d max = new Point3d(startGlobalPointX, startGlobalPointY, startGlobalPointZ);

                    // Only X and Y are converted, because Z plays no part in the 2D sketch point.
                    double startPointX = FDXApiService.Models.FDXPrimitives.ConvertToUnit(min.X, unitValue);
                    double startPointY = FDXApiService.Models.FDXPrimitives.ConvertToUnit(min.Y, unitValue);
                    double endPointX = FDXApiService.Models.FDXPrimitives.ConvertToUnit(max.X, unitValue);
                    double endPointY = FDXApiService.Models.FDXPrimitives.ConvertToUnit(max.Y, unitValue);

                    // Checked after conversion, so an overflow inside the conversion is also
                    // rejected here.
                    if (!AreCoordinatesFinite(startPointX, startPointY, endPointX, endPointY))
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping line with non-finite coordinates (NaN or Infinity) — start=({startPointX},{startPointY}), end=({endPointX},{endPointY})",
                            nameof(CreateLine));
                        return;
                    }

                    // A line parallel to the Z axis has equal X and Y at both ends, so its
                    // projection has no length and is skipped and not sent to Inventor.
                    if (ArePointsCoincident(startPointX, startPointY, endPointX, endPointY))
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping line with zero-length 2D projection (line may be perpendicular to sketch plane) — start=({startPointX},{startPointY}), end=({endPointX},{endPointY})",
                            nameof(CreateLine));
                        return;
                    }

                    Point2d startPoint2D = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(startPointX, startPointY);
                    Point2d endPoint2D = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(endPointX, endPointY);

                    // A null point from CreatePoint2d is logged and skipped so that AddByTwoPoints
                    // is never called with it.
                    if (startPoint2D != null && endPoint2D != null)
                    {
                        sketch.SketchLines.AddByTwoPoints(startPoint2D, endPoint2D);   // creating a line primitive in sketch
                    }
                    else
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping line — CreatePoint2d returned null — start=({startPointX},{startPointY}), end=({endPointX},{endPointY}), sketch={sketch?.Name}",
                            nameof(CreateLine));
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its HResult in hex and not rethrown, so the method
                // returns normally.
                StandardAddInServer.Logger?.Error(
                    $"Error in CreateLine: {ex.Message} | HResult=0x{ex.HResult:X} | sketch={sketch?.Name} | unitValue={unitValue}",
                    nameof(CreateLine));
            }
        }
        /// <summary>
        /// Draws consecutive point pairs as separate sketch lines, so n points give n−1 segments
        /// and fewer than two points draw nothing; the segments are not joined or constrained here.
        /// </summary>
        public void CreatePolylineSegments(Polyline polyline, PlanarSketch sketch, double unitValue)
        {
            if (polyline == null)
            {
                return;
            }

            // Stops at Count − 1 so that i + 1 is always a valid index.
            for (int i = 0; i < polyline.Points.Count - 1; i++)
            {
                CreatePolyLine(polyline.Points[i], polyline.Points[i + 1], sketch, unitValue);
            }
        }
        /// <summary>
        /// Unlike CreateLine, this scales by multiplying directly with unitValue and also projects
        /// onto XY by ignoring Z.
        /// </summary>
        public void CreatePolyLine(Point3d startPoint, Point3d endPoint, Inventor.PlanarSketch sketch, double unitValue)
        {
            try
            {
                // A null sketch or endpoint skips the segment without logging.
                if (sketch != null && startPoint != null && endPoint != null)
                {
                    double pnStart_X = (startPoint.X * unitValue);
                    double pnStart_Y = (startPoint.Y * unitValue);
                    double pnEnd_X = (endPoint.X * unitValue);
                    double pnEnd_Y = (endPoint.Y * unitValue);

                    if (!AreCoordinatesFinite(pnStart_X, pnStart_Y, pnEnd_X, pnEnd_Y))
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping polyline segment with non-finite coordinates (NaN or Infinity) — start=({pnStart_X},{pnStart_Y}), end=({pnEnd_X},{pnEnd_Y})",
                            nameof(CreatePolyLine));
                        return;
                    }

                    // Coincident endpoints are dropped without logging, unlike CreateLine, which
                    // logs them; repeated points in a polyline therefore add nothing.
                    if (ArePointsCoincident(pnStart_X, pnStart_Y, pnEnd_X, pnEnd_Y))
                    {
                        return;
                    }

                    Point2d startPoint2D = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(pnStart_X, pnStart_Y);
                    Point2d endPoint2D = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(pnEnd_X, pnEnd_Y);

                    if (startPoint2D != null && endPoint2D != null)
                    {
                        sketch.SketchLines.AddByTwoPoints(startPoint2D, endPoint2D);   // creating a line primitive in sketch
                    }
                    else
                    {
                        // Logged and skipped so that AddByTwoPoints never receives a null point.
                        StandardAddInServer.Logger?.Information(
                            $"Skipping polyline segment — CreatePoint2d returned null — start=({pnStart_X},{pnStart_Y}), end=({pnEnd_X},{pnEnd_Y}), sketch={sketch?.Name}",
                            nameof(CreatePolyLine));
                    }
                }
            }
            catch (Exception ex)
            {
                // The null-conditional operators keep this message from throwing when an endpoint
                // was null.
                StandardAddInServer.Logger?.Error(
                    $"Error in CreatePolyLine: {ex.Message} | HResult=0x{ex.HResult:X} | sketch={sketch?.Name} | start=({startPoint?.X},{startPoint?.Y}) | end=({endPoint?.X},{endPoint?.Y}) | unitValue={unitValue}",
                    nameof(CreatePolyLine));
            }
        }
        /// <summary>
        /// Creates a full sketch circle when the parameter range spans at least 2π; any shorter
        /// range is sent to CreateArc with the same arguments.
        /// </summary>
        public void CreateCircle(Curve curve, PlanarSketch sketch, double unitValue)
        {
            try
            {
                // Any curve that is not a Circle, or a null sketch, returns silently.
                if (!(curve is Autodesk.GeometryPrimitives.Data.Circle circle) || sketch == null)
                    return;
                Autodesk.GeometryPrimitives.Data.ParamRange range = circle.Range;
                Point3d centerPoint = circle.Center;

                if (range != null && centerPoint != null && circle.Radius != null)
                {
                    // For example, range [0, 2π] is a full circle and [0, π] goes to CreateArc; a
                    // span larger than 2π is also drawn as one full circle.
                    bool isCircleBasedOn2Pi = Math.Abs(range.High - range.Low) >= (2 * Math.PI);

                    if (isCircleBasedOn2Pi)
                    {
                        // The radius is stored as a vector, and its length is the circle's radius.
                        double radiusVal = (circle.Radius.Magnitude);

                        Vector3d circleNormal = circle.Normal;
                        // Exact comparison: only a normal that is exactly ±1 on X or Y switches
                        // planes, and X is tested first; any other normal uses the XY plane.
                        bool isXNormal = circleNormal != null && (circleNormal.X == 1 || circleNormal.X == -1);
                        bool isYNormal = circleNormal != null && (circleNormal.Y == 1 || circleNormal.Y == -1);
                        // The projection drops the axis of the normal: an X normal maps (Y,Z), a Y
                        // normal maps (X,Z), otherwise (X,Y); for example, centre (1,2,3) with
                        // normal (0,1,0) and unitValue 10 gives (10,30).
                        double centerX = (isXNormal ? centerPoint.Y : centerPoint.X) * unitValue;
                        double centerY = ((isXNormal || isYNormal) ? centerPoint.Z : centerPoint.Y) * unitValue;
                        double radius = radiusVal * unitValue;

                        if (!IsFinite(centerX) || !IsFinite(centerY) || !IsFinite(radius))
                        {
                            StandardAddInServer.Logger?.Information(
                                $"Skipping circle with non-finite coordinates (NaN or Infinity) — center=({centerX},{centerY}), radius={radius}",
                                nameof(CreateCircle));
                            return;
                        }

                        // The check uses the scaled radius, so a small source radius with a large
                        // unitValue can still pass.
                        if (radius < MinValidRadius)
                        {
                            StandardAddInServer.Logger?.Information(
                                $"Skipping circle with radius below Inventor's minimum — center=({centerX},{centerY}), radius={radius}, minRadius={MinValidRadius}",
                                nameof(CreateCircle));
                            return;
                        }

                        Point2d centerInventorPoint = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(centerX, centerY);
                        // A null centre point is logged and skipped; otherwise Inventor adds the
                        // circle with the scaled radius.
                        if (centerInventorPoint != null)
                            sketch.SketchCircles.AddByCenterRadius(centerInventorPoint, radius);
                        else
                        {
                            StandardAddInServer.Logger?.Information(
                                $"Skipping circle — CreatePoint2d returned null — center=({centerX},{centerY}), radius={radius}, sketch={sketch?.Name}",
                                nameof(CreateCircle));
                        }
                    }
                    else
                    {
                        // Arc segment
                        CreateArc(curve, sketch, unitValue);
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error(
                    $"Error in CreateCircle: {ex.Message} | HResult=0x{ex.HResult:X} | sketch={sketch?.Name} | unitValue={unitValue}",
                    nameof(CreateCircle));
            }
        }

        /// <summary>
        /// Projects an ellipse onto the plane most perpendicular to its normal and adds it to the
        /// sketch from its centre, its major-axis direction, its major radius and a minor radius
        /// derived from RadiusRatio.
        /// </summary>
        public void CreateEllipse(Curve curve, PlanarSketch sketch, double unitValue)
        {
            try
            {
                if (!(curve is Ellipse ellipse) || sketch == null)
                    return;
                Point3d centerPoint = ellipse.Center;
                Vector3d MajorRadius = ellipse.MajorRadius;
                Vector3d Normal = ellipse.Normal;

                if (centerPoint != null && MajorRadius != null && Normal != null)
                {
                    // Chooses the largest normal component, not exact ±1 as circles do; X must
                    // strictly beat both others.
                    bool isXNormal = Math.Abs(Normal.X) > Math.Abs(Normal.Y) && Math.Abs(Normal.X) > Math.Abs(Normal.Z);
                    // For example, normal (0.6,0.8,0) fails the X test, and 0.8 > 0 makes it a Y
                    // normal, so the (X,Z) plane is used; on ties the XY plane is used.
                    bool isYNormal = !isXNormal && Math.Abs(Normal.Y) > Math.Abs(Normal.Z);
                    double center_X = (isXNormal ? centerPoint.Y : centerPoint.X) * unitValue;
                    double center_Y = ((isXNormal || isYNormal) ? centerPoint.Z : centerPoint.Y) * unitValue;

                    if (!IsFinite(center_X) || !IsFinite(center_Y))
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping ellipse with non-finite center — center=({center_X},{center_Y})",
                            nameof(CreateEllipse));
                        return;
                    }

                    // The major radius is the 3D length of the major-radius vector, so it is not
                    // changed by the projection.
                    double majorNormscaled = Math.Sqrt(Math.Pow(MajorRadius.X, 2) + Math.Pow(MajorRadius.Y, 2) + Math.Pow(MajorRadius.Z, 2));
                    // The minor radius is RadiusRatio times the major length, for example a major
                    // vector (3,4,0), ratio 0.5 and unitValue 2 give major 10 and minor 5.
                    double pnNormscaledMajorR = ellipse.RadiusRatio * majorNormscaled;

                    double majorRadius = majorNormscaled * unitValue;
                    double minorRadius = pnNormscaledMajorR * unitValue;

                    if (!IsFinite(majorRadius) || !IsFinite(minorRadius))
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping ellipse with non-finite radius — majorR={majorRadius}, minorR={minorRadius}, sketch={sketch?.Name}",
                            nameof(CreateEllipse));
                        return;
                    }

                    // Both radii must reach MinValidRadius after scaling, so a very small
                    // RadiusRatio alone can reject the ellipse.
                    if (majorRadius < MinValidRadius || minorRadius < MinValidRadius)
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping ellipse with degenerate radius — majorR={majorRadius}, minorR={minorRadius}, minRadius={MinValidRadius}, sketch={sketch?.Name}",
                            nameof(CreateEllipse));
                        return;
                    }

                    // The axis direction uses the same two components as the centre, so that
                    // direction and position lie in the same projected plane.
                    double axisDirectionX;
                    double axisDirectionY;
                    if (isXNormal)
                    {
                        axisDirectionX = MajorRadius.Y * unitValue;
                        axisDirectionY = MajorRadius.Z * unitValue;
                    }
                    else if (isYNormal)
                    {
                        axisDirectionX = MajorRadius.X * unitValue;
                        axisDirectionY = MajorRadius.Z * unitValue;
                    }
                    else
                    {
                        axisDirectionX = MajorRadius.X * unitValue;
                        axisDirectionY = MajorRadius.Y * unitValue;
                    }

                    if (!IsFinite(axisDirectionX) || !IsFinite(axisDirectionY))
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping ellipse with non-finite axis — axis=({axisDirectionX},{axisDirectionY}), sketch={sketch?.Name}",
                            nameof(CreateEllipse));
                        return;
                    }

                    // A major vector pointing mostly along the dropped axis can have a sound 3D
                    // length but an almost zero projection, and that is caught here before
                    // CreateUnitVector2d.
                    if (axisDirectionX * axisDirectionX + axisDirectionY * axisDirectionY < MinAxisMagnitudeSquared)
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping ellipse with near-zero major axis (CreateUnitVector2d would throw E_INVALIDARG) — axis=({axisDirectionX},{axisDirectionY}), sketch={sketch?.Name}",
                            nameof(CreateEllipse));
                        return;
                    }

                    Point2d centerInventorPoint = ConnectorInventorModel.InventorApp.TransientGeometry.CreatePoint2d(center_X, center_Y);
                    Inventor.UnitVector2d majorRadiusDirection = ConnectorInventorModel.InventorApp.TransientGeometry.CreateUnitVector2d(axisDirectionX, axisDirectionY);
                    // Both the point and the unit vector must be non-null before
                    // SketchEllipses.Add is called.
                    if (centerInventorPoint != null && majorRadiusDirection != null)
                        sketch.SketchEllipses.Add(centerInventorPoint, majorRadiusDirection, majorRadius, minorRadius);
                    else
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping ellipse — CreatePoint2d or CreateUnitVector2d returned null — center=({center_X},{center_Y}), axis=({axisDirectionX},{axisDirectionY}), sketch={sketch?.Name}",
                            nameof(CreateEllipse));
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged with HResult and unit factor and not rethrown.
                StandardAddInServer.Logger?.Error(
                    $"Error in CreateEllipse: {ex.Message} | HResult=0x{ex.HResult:X} | sketch={sketch?.Name} | unitValue={unitValue}",
                    nameof(CreateEllipse));
            }
        }

        /// <summary>
        /// Draws a partial circle by working out which principal plane the circle lies in, then
        /// handing DrawArc the 2D centre, the radius length, the sign of the normal and the angle
        /// of the radius vector in that plane.
        /// </summary>
        public void CreateArc(Curve curve, PlanarSketch sketch, double unitValue)
        {
            try
            {
                if (curve == null || sketch == null)
                    return;
                if (!(curve is Autodesk.GeometryPrimitives.Data.Circle circle))
                    return;
                Point3d centerPoint = circle.Center;
                Vector3d radius = circle.Radius;
                Vector3d normal = circle.Normal;
                Autodesk.GeometryPrimitives.Data.ParamRange range = circle.Range;
                
                if (range != null && centerPoint != null && radius != null && normal != null)
                {
                    // Checks the raw 3D centre, including Z, before any component is chosen for
                    // the projection.
                    if (!IsFinite(centerPoint.X) || !IsFinite(centerPoint.Y) || !IsFinite(centerPoint.Z))
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping arc with non-finite center — center=({centerPoint.X},{centerPoint.Y},{centerPoint.Z}), sketch={sketch?.Name}",
                            nameof(CreateArc));
                        return;
                    }

                    double radiusVal = (radius.Magnitude);

                    if (!IsFinite(radiusVal))
                    {
                        StandardAddInServer.Logger?.Information(
                            $"Skipping arc with non-finite radius — radius={radiusVal}, sketch={sketch?.Name}",
                            nameof(CreateArc));
                        return;
                    }


                    // Planes are tested in Z, Y, X order with exact ±1 values; the matching normal
                    // component is passed as normalDirection, and its sign decides which way the
                    // parameter turns.
                    if (normal.Z == 1 || normal.Z == -1)
                    {
                        // Atan2 of the radius vector gives the angle at parameter zero, for
                        // example radius (0,2,0) gives π/2, so the arc starts a quarter turn round
                        // from the +X direction.
                        DrawArc(sketch, range, normal.Z, radiusVal, centerPoint.X, centerPoint.Y, unitValue, Math.Atan2(radius.Y, radius.X));
                    }
                    else if (normal.Y == 1 || normal.Y == -1)
                    {
                        DrawArc(sketch, range, normal.Y, radiusVal, centerPoint.X, centerPoint.Z, unitValue, Math.Atan2(radius.Z, radius.X));
                    }
                    else if (normal.X == 1 || normal.X == -1)
                    {
                        DrawArc(sketch, range, normal.X, radiusVal, centerPoint.Y, centerPoint.Z, unitValue, Math.Atan2(radius.Z, radius.Y));                        
                    }
                    else
                    {
                        // A tilted normal cannot be mapped to a plane here, so the arc is logged
                        // and not drawn.
                        StandardAddInServer.Logger?.Information(
                            $"Sketch normal vector not aligned to any primary axis — normal=({normal.X},{normal.Y},{normal.Z}), sketch={sketch?.Name}",
                            nameof(CreateArc));
                    }
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger?.Error(
                    $"Error in CreateArc: {ex.Message} | HResult=0x{ex.HResult:X} | sketch={sketch?.Name} | unitValue={unitValue}",
                    nameof(CreateArc));
            }
        }
        /// <summary>
        /// Builds an arc from a 2D centre, a radius and a parameter range: each endpoint angle is
        /// referenceAngle + parameter·normalDirection, and the arc is added through centre, start
        /// and end points.
        /// </summary>
        public void DrawArc(PlanarSketch sketch, Autodesk.GeometryPrimitives.Data.ParamRange range,double normalDirection,
            double radius,double xLocation,double yLocation, double unitValue, double referenceAngle = 0.0)
        {
            try
            {
                if (range == null || sketch == null)
                    return;

                double centerX = xLocation * unitValue;
                double centerY = yLocation * unitValue;
                double arcRadius = radius * unitValue;

                // The raw range and normalDirection are checked too, because they feed straight
                // into the angle calculation.
                if (!IsFinite(centerX) || !IsFinite(centerY) || !IsFinite(arcRadius)
                    || !IsFinite(range.Low) || !IsFinite(range.High) || !IsFinite(normalDirection))
                {
                    StandardAddInServer.Logger?.Information(
                        $"Skipping arc with non-finite inputs — center=({centerX},{centerY}), radius={arcRadius}, range=[{range.Low},{range.High}], normalDir={normalDirection}, sketch={sketch?.Name}",
                        nameof(DrawArc));
                    return;
                }

                if (arcRadius < MinValidRadius)
                {
                    StandardAddInServer.Logger?.Information(
                        $"Skipping arc with radius below Inventor's minimum — center=({centerX},{centerY}), radius={arcRadius}, minRadius={MinValidRadius}, sketch={sketch?.Name}",
                        nameof(DrawArc));
                    return;
                }

                // The sweep is the unscaled parameter span, so unitValue does not affect this
                // test.
                double sweep = Math.Abs(range.High - range.Low);
                if (sweep < MinValidSweep)
                {
                    StandardAddInServer.Logger?.Information(
                        $"Skipping arc with zero sweep — range=[{range.Low},{range.High}], sweep={sweep}, sketch={sketch?.Name}",
                        nameof(DrawArc));
                    return;
                }

                // For example, referenceAngle 0, range [0, π/2] and normalDirection 1 give angles
                // 0 and π/2; with normalDirection −1 the end angle becomes −π/2.
                double start_angle_radian_value = referenceAngle + range.Low * normalDirection;
                double end_angle_radian_value = referenceAngle + range.High * normalDirection;

                // Endpoints are computed in source units and then scaled, which matches the scaled
                // centre plus scaled radius; with centre (0,0), radius 2, unitValue 1 and the
                // angles above, the start is (2,0) and the end is (0,2).
                double pnStart_PointX = (xLocation + (radius) * Math.Cos(start_angle_radian_value)) * unitValue;
                double pnStart_PointY = (yLocation + (radius) * Math.Sin(start_angle_radian_value)) * unitValue;
                double pnEnd_PointX = (xLocation + (radius) * Math.Cos(end_angle_radian_value)) * unitValue;
                double pnEnd_PointY = (yLocation + (radius) * Math.Sin(end_angle_radian_value)) * unitValue;

                if (!IsFinite(pnStart_PointX) || !IsFinite(pnStart_PointY) || !IsFinite(pnEnd_PointX) || !IsFinite(pnEnd_PointY))
                {
                    StandardAddInServer.Logger?.Information(
                        $"Skipping arc with non-finite computed endpoints — start=({pnStart_PointX},{pnStart_PointY}), end=({pnEnd_PointX},{pnEnd_PointY}), sketch={sketch?.Name}",
                        nameof(DrawArc));
                    return;
                }

                // All three points come from the same TransientGeometry object, and none may be
                // null before the arc is added.
                var tg = ConnectorInventorModel.InventorApp.TransientGeometry;
                Point2d centerInventorPoint = tg.CreatePoint2d(centerX, centerY);
                Point2d startInventorPoint = tg.CreatePoint2d(pnStart_PointX, pnStart_PointY);
                Point2d endInventorPoint = tg.CreatePoint2d(pnEnd_PointX, pnEnd_PointY);

                if (centerInventorPoint == null || startInventorPoint == null || endInventorPoint == null)
                {
                    StandardAddInServer.Logger?.Information(
                        $"Skipping arc — CreatePoint2d returned null — center=({centerX},{centerY}), start=({pnStart_PointX},{pnStart_PointY}), end=({pnEnd_PointX},{pnEnd_PointY}), sketch={sketch?.Name}",
                        nameof(DrawArc));
                    return;
                }

                // A non-negative normalDirection gives true and a negative one false, so the
                // turning direction follows the same sign that was used for the angles.
                bool arcSense = normalDirection >= 0;
                sketch.SketchArcs.AddByCenterStartEndPoint(centerInventorPoint, startInventorPoint, endInventorPoint, arcSense);
            }
            catch (Exception ex)
            {
                // The null-conditional range access keeps this log line from throwing, and the
                // exception is not rethrown.
                StandardAddInServer.Logger?.Error(
                    $"Error in DrawArc: {ex.Message} | HResult=0x{ex.HResult:X} | sketch={sketch?.Name} | center=({xLocation},{yLocation}) | radius={radius} | range=[{range?.Low},{range?.High}] | unitValue={unitValue}",
                    nameof(DrawArc));
            }
        }
    }
}
