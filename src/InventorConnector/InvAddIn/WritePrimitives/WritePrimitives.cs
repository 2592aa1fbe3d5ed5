/*
 * Converts Inventor sketch entities into Data Exchange geometry primitives for circles, ellipses,
 * arcs, lines and points. Each converter copies the entity's 3D geometry into the target type;
 * circles and arcs describe their radius as a vector from the center to a point on the curve,
 * while lines and arcs get a bounded parameter range. Null input yields an empty primitive for
 * circles, ellipses and arcs and null for lines and points. Exceptions in the circle, ellipse, arc
 * and line converters are logged and rethrown.
 */
using Autodesk.DataExchange.DataModels;
using System;

using AdskDataExchange = Autodesk.DataExchange.DataModels;
using AdskGeomPrim = Autodesk.GeometryPrimitives.Data;
using AdskDXGeomPrim = Autodesk.GeometryPrimitives.Data.DX;


namespace InvAddIn.WritePrimitives
{
    public class WritePrimitives
    {
        /// <summary>
        /// Creates a circle geometry primitive for the Fusion Data Exchange API.
        /// </summary>
        /// <param name="sketchCircle"></param>
        /// <returns></returns>
        public static AdskGeomPrim.Circle CreateCircle(Inventor.SketchCircle sketchCircle)
        {
            // Returned with its default fields when the input is null.
            AdskGeomPrim.Circle adskCircle = new AdskGeomPrim.Circle();
            if (sketchCircle == null)
            {
                return adskCircle;
            }
            try
            {
              
                // Convert Inventor circle to Fusion Data Exchange circle
                AdskGeomPrim.Point3d adskCenter = new AdskGeomPrim.Point3d(
                                                  sketchCircle.Geometry3d.Center.X,
                                                  sketchCircle.Geometry3d.Center.Y,
                                                  sketchCircle.Geometry3d.Center.Z);
                AdskGeomPrim.Vector3d adskCircleNormal = new AdskGeomPrim.Vector3d(
                                                         sketchCircle.Geometry3d.Normal.X,
                                                         sketchCircle.Geometry3d.Normal.Y,
                                                         sketchCircle.Geometry3d.Normal.Z);
                // Each branch below overwrites these zeros with a point on the circle.
                double sketchRadiusPointX = 0.0;
                double sketchRadiusPointY = 0.0;
                double sketchRadiusPointZ = 0.0;
                // Unit normals of the XY, XZ and YZ planes; a circle normal that equals one of
                // them exactly, component by component with no tolerance, selects a fixed in-plane
                // point, and any other normal goes to the cross-product branch.
                System.Windows.Media.Media3D.Vector3D xyPlane = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
                System.Windows.Media.Media3D.Vector3D xzPlane = new System.Windows.Media.Media3D.Vector3D(0, 1, 0);
                System.Windows.Media.Media3D.Vector3D yzPlane = new System.Windows.Media.Media3D.Vector3D(1, 0, 0);
                if ((adskCircleNormal.X == xyPlane.X) && (adskCircleNormal.Y == xyPlane.Y) && (adskCircleNormal.Z == xyPlane.Z))
                {
                    // Math.Cos and Math.Sin take radians, so this is the point at parameter 30.
                    // Example: center (0,0,0), radius 2 gives about (0.309, -1.976, 0), which lies
                    // at distance 2 from the center.
                    sketchRadiusPointX = sketchCircle.Geometry3d.Center.X + sketchCircle.Geometry3d.Radius * Math.Cos(30);
                    sketchRadiusPointY = sketchCircle.Geometry3d.Center.Y + sketchCircle.Geometry3d.Radius * Math.Sin(30);
                    sketchRadiusPointZ = sketchCircle.Geometry3d.Center.Z;
                }
                else if ((adskCircleNormal.X == xzPlane.X) && (adskCircleNormal.Y == xzPlane.Y) && (adskCircleNormal.Z == xzPlane.Z))
                {
                    // For a normal of (0,1,0) the point is placed in the X–Z plane through the
                    // center.
                    sketchRadiusPointX = sketchCircle.Geometry3d.Center.X + sketchCircle.Geometry3d.Radius * Math.Cos(30);
                    sketchRadiusPointY = sketchCircle.Geometry3d.Center.Y;
                    sketchRadiusPointZ = sketchCircle.Geometry3d.Center.Z + sketchCircle.Geometry3d.Radius * Math.Sin((30));
                }
                else if ((adskCircleNormal.X == yzPlane.X) && (adskCircleNormal.Y == yzPlane.Y) && (adskCircleNormal.Z == yzPlane.Z))
                {
                    // For a normal of (1,0,0) the point is placed in the Y–Z plane through the
                    // center.
                    sketchRadiusPointX = sketchCircle.Geometry3d.Center.X;
                    sketchRadiusPointY = sketchCircle.Geometry3d.Center.Y + sketchCircle.Geometry3d.Radius * Math.Cos(30);
                    sketchRadiusPointZ = sketchCircle.Geometry3d.Center.Z + sketchCircle.Geometry3d.Radius * Math.Sin(30);
                }
                else
                {
                    System.Windows.Media.Media3D.Vector3D normal = new System.Windows.Media.Media3D.Vector3D(adskCircleNormal.X, adskCircleNormal.Y, adskCircleNormal.Z);
                    // Crossing with the Z axis when the normal is far from Z, and with the X axis
                    // otherwise, keeps the cross product away from zero length. Example: normal
                    // (0.6,0,0.8) has |Z| = 0.8, so Z is used, giving (0,-0.6,0).
                    System.Windows.Media.Media3D.Vector3D reference = Math.Abs(normal.Z) < 0.9 ? xyPlane : yzPlane;
                    System.Windows.Media.Media3D.Vector3D radiusDir = System.Windows.Media.Media3D.Vector3D.CrossProduct(normal, reference);
                    // Normalizing gives unit length, so scaling by the radius lands exactly on the
                    // circle; the (0,-0.6,0) example becomes (0,-1,0).
                    radiusDir.Normalize();
                    sketchRadiusPointX = sketchCircle.Geometry3d.Center.X + sketchCircle.Geometry3d.Radius * radiusDir.X;
                    sketchRadiusPointY = sketchCircle.Geometry3d.Center.Y + sketchCircle.Geometry3d.Radius * radiusDir.Y;
                    sketchRadiusPointZ = sketchCircle.Geometry3d.Center.Z + sketchCircle.Geometry3d.Radius * radiusDir.Z;
                }
                
                AdskGeomPrim.Point3d pntTemp = new AdskGeomPrim.Point3d(
                                                    sketchRadiusPointX,
                                                    sketchRadiusPointY,
                                                    sketchRadiusPointZ);

                adskCircle.Center = adskCenter;
                adskCircle.Normal = adskCircleNormal;
                // The center is added above and subtracted here, so this vector is the radius
                // times the chosen direction, and its length is the circle's radius.
                AdskGeomPrim.Vector3d adskCircleRadius = new AdskGeomPrim.Vector3d(
                                                    pntTemp.X - adskCircle.Center.X,
                                                    pntTemp.Y - adskCircle.Center.Y,
                                                    pntTemp.Z - adskCircle.Center.Z);
                adskCircle.Radius = adskCircleRadius;

            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(
                    $"Error in creating circle: {ex.Message}",
                    "CreateCircle");
                // Rethrowing keeps the original stack trace; callers get the exception after it
                // has been logged.
                throw;
            }
            return adskCircle;
        }


        /// <summary>
        /// Creates an ellipse geometry primitive for the Fusion Data Exchange API.
        /// </summary>
        /// <param name="sketchEllipse"></param>
        /// <returns></returns>
        public static AdskGeomPrim.Ellipse CreateEllipse(Inventor.SketchEllipse sketchEllipse)
        {
            AdskGeomPrim.Ellipse adskEllipse = new AdskGeomPrim.Ellipse();
            try
            {
                // This null check sits inside the try, but it still returns the default ellipse
                // without touching Inventor.
                if (sketchEllipse == null)
                {
                    return adskEllipse;
                }

                Inventor.Vector invMajorAxisRadius = sketchEllipse.Geometry3d.MajorAxisVector;
                Inventor.UnitVector invNormal = sketchEllipse.Geometry3d.Normal;
                // Convert Inventor ellipse to Fusion Data Exchange ellipse
                adskEllipse.Center = new AdskGeomPrim.Point3d(
                                                  sketchEllipse.Geometry3d.Center.X,
                                                  sketchEllipse.Geometry3d.Center.Y,
                                                  sketchEllipse.Geometry3d.Center.Z);
                adskEllipse.Normal = new AdskGeomPrim.Vector3d(invNormal.X, invNormal.Y, invNormal.Z);
                // The major axis vector is copied without normalizing, so its length is passed
                // through unchanged.
                adskEllipse.MajorRadius = new AdskGeomPrim.Vector3d(invMajorAxisRadius.X, invMajorAxisRadius.Y, invMajorAxisRadius.Z);
                // Minor over major radius; for example, a major radius of 4 with a minor radius of
                // 1 gives 0.25.
                adskEllipse.RadiusRatio = sketchEllipse.Geometry3d.MinorMajorRatio;
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(
                    $"Error in creating ellipse: {ex.Message}",
                    "CreateEllipse");
                throw;
            }
            return adskEllipse;
        }


        /// <summary>
        /// Creates a circle curve geometry primitive for the Fusion Data Exchange API.
        /// </summary>
        /// <param name="sketchArc"></param>
        /// <returns></returns>
        public static AdskGeomPrim.Circle CreateCurve(Inventor.SketchArc sketchArc)
        {
            // Returned unchanged, with no range set, when the arc is null.
            AdskGeomPrim.Circle adskCircle = new AdskGeomPrim.Circle();
            try
            {
                if (sketchArc != null)
                {
                    // Convert Inventor arc to Fusion Data Exchange arc
                    AdskGeomPrim.Point3d adskCurveCenter = new AdskGeomPrim.Point3d(
                                                        sketchArc.Geometry3d.Center.X,
                                                        sketchArc.Geometry3d.Center.Y,
                                                        sketchArc.Geometry3d.Center.Z);
                    AdskGeomPrim.Vector3d adskCurveNormal = new AdskGeomPrim.Vector3d(
                                                            sketchArc.Geometry3d.Normal.X,
                                                            sketchArc.Geometry3d.Normal.Y,
                                                            sketchArc.Geometry3d.Normal.Z);
                    // The arc's start point serves as the radius point, so the radius vector
                    // points from the center to where the arc begins.
                    AdskGeomPrim.Point3d adskRadiusPoint = new AdskGeomPrim.Point3d(
                                                              sketchArc.Geometry3d.StartPoint.X,
                                                              sketchArc.Geometry3d.StartPoint.Y,
                                                              sketchArc.Geometry3d.StartPoint.Z);
                    adskCircle.Center = adskCurveCenter;
                    adskCircle.Normal = adskCurveNormal;
                    AdskGeomPrim.Vector3d adskCurveRadius = new AdskGeomPrim.Vector3d(
                                                            adskRadiusPoint.X - adskCircle.Center.X,
                                                            adskRadiusPoint.Y - adskCircle.Center.Y,
                                                            adskRadiusPoint.Z - adskCircle.Center.Z);
                    adskCircle.Radius = adskCurveRadius;
                    // Runs from 0 up to the sweep angle. Example: center (0,0,0), start (3,0,0)
                    // and a quarter-turn sweep give Radius (3,0,0) and a range of 0 to about
                    // 1.5708.
                    AdskGeomPrim.ParamRange paramRange = new AdskGeomPrim.ParamRange()
                    {
                        High = sketchArc.Geometry3d.SweepAngle,
                        Low = 0,
                        Type = AdskGeomPrim.ParamRange.RangeType.Bounded
                    };
                    adskCircle.Range = paramRange;
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(
                    $"Error in creating arc: {ex.Message}",
                    "CreateCurve");
                throw;
            }
            return adskCircle;
        }


        /// <summary>
        /// Creates a line geometry primitive for the Fusion Data Exchange API.
        /// </summary>
        /// <param name="sLine"></param>
        /// <returns></returns>
        public static AdskGeomPrim.Line CreateLine(Inventor.SketchLine sLine)
        {
            if (sLine == null)
            {
                // Unlike the circle, ellipse and arc converters, a null line yields null, so
                // callers must check the result.
                return null;
            }

            try
            {
                Inventor.Point invLineStartPt = sLine.Geometry3d.StartPoint;
                Inventor.Point invLineEndPt = sLine.Geometry3d.EndPoint;
                Inventor.UnitVector invDirection = sLine.Geometry3d.Direction;
                AdskGeomPrim.Vector3d adskDirection = new AdskGeomPrim.Vector3d(invDirection.X, invDirection.Y, invDirection.Z);
                AdskGeomPrim.Point3d adskOrigin = new AdskGeomPrim.Point3d(invLineStartPt.X, invLineStartPt.Y, invLineStartPt.Z);
                // With the origin at the start point and a unit direction, a parameter equals the
                // distance along the line. Example: start (1,0,0) and end (4,4,0) give direction
                // (0.6,0.8,0) and a range of 0 to 5.
                AdskGeomPrim.ParamRange adskParamRange =
                            new AdskGeomPrim.ParamRange(AdskGeomPrim.ParamRange.RangeType.Bounded, 0.0, CalculateDistanceBetweenTwoPoints(invLineEndPt, invLineStartPt));
                AdskGeomPrim.Line adskLine = new AdskGeomPrim.Line(adskOrigin, adskDirection);
                adskLine.Range = adskParamRange;
                return adskLine;
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error(
                    $"Error in creating line: {ex.Message}",
                    "CreateLine");
                throw;
            }

        }


        /// <summary>
        /// Plain Euclidean distance; the order of the two points does not matter because each
        /// difference is squared, and a null point gives 0.
        /// </summary>
        public static double CalculateDistanceBetweenTwoPoints(Inventor.Point firstPoint, Inventor.Point secondPoint)
        {
            if (firstPoint == null || secondPoint == null)
            {
                return 0.0;
            }
            return Math.Sqrt(Math.Pow((secondPoint.X - firstPoint.X), 2) +
                Math.Pow((secondPoint.Y - firstPoint.Y), 2) +
                Math.Pow((secondPoint.Z - firstPoint.Z), 2));
        }

        /// <summary>
        /// Wraps the sketch point's 3D position as a design point with the shared render style and
        /// builds element geometry from it; a null point yields null despite the non-null return
        /// type.
        /// </summary>
        public static ElementGeometry CreatePoint(Inventor.SketchPoint sketchPoint, RenderStyle commonRenderStyle)
        {
            if (sketchPoint != null)
            {
                return ElementDataModel.CreatePrimitiveGeometry(new GeometryProperties(new AdskDXGeomPrim.DesignPoint(new AdskGeomPrim.Point3d(sketchPoint.Geometry3d.X, sketchPoint.Geometry3d.Y, sketchPoint.Geometry3d.Z)), commonRenderStyle));
            }
            return null!;
        }
    }
}
