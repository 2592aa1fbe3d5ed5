/*
 * Converts Inventor sketch entities into geometry primitive objects for a data exchange. Each
 * Create method reads the entity's 3D geometry and copies its center, normal, direction or point
 * coordinates into primitive types. For circles and arcs it also derives a radius vector from the
 * center to a point on the curve. Lines and arcs get a parameter range for their extent, while
 * circles and ellipses get none. Failures are logged through the add-in's logger and rethrown; a
 * null input returns either an empty primitive or null, depending on the method.
 */
using System;
using Autodesk.DataExchange;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.SchemaObjects;
using Autodesk.GeometryPrimitives.Data;
using Autodesk.GeometryPrimitives.Data.DX;
using Inventor;
using Circle = Autodesk.GeometryPrimitives.Data.Circle;
using Ellipse = Autodesk.GeometryPrimitives.Data.Ellipse;
using RenderStyle = Autodesk.DataExchange.DataModels.RenderStyle;

namespace InventorConnector.WritePrimitives
{
    #region Public Methods

    public class WritePrimitives
    {
        #region Public Methods

        /*******************/

        /// <summary>
        /// Create circle geometry
        /// </summary>
        /// <param name="sketchCircle"></param>
        /// <returns></returns>
        public static Circle CreateCircle(Inventor.SketchCircle sketchCircle)
        {
            // A null sketch circle returns this empty circle, not null.
            Circle circle = new Circle();
            if (sketchCircle == null)
                return circle;

            try
            {
                // Captures the center and normal; the normal is compared exactly against the
                // axis-aligned vectors below.
                Point3d centerPoint = new Point3d(sketchCircle.Geometry3d.Center.X, sketchCircle.Geometry3d.Center.Y, sketchCircle.Geometry3d.Center.Z);
                Vector3d normal = new Vector3d(sketchCircle.Geometry3d.Normal.X, sketchCircle.Geometry3d.Normal.Y, sketchCircle.Geometry3d.Normal.Z);

                //For circle in XY plane, Normal is in X = 0, Y = 0, Z = 1
                //For circle in YZ plane, Normal is in X = 1, Y = 0, Z  = 0
                //For circle in ZX plane, Normal is in X = 0, Y = 1, Z  = 0

                double centerX = 0.0,
                    centerY = 0.0,
                    centerZ = 0.0;

                // Reference normals for the exact matches: the first test uses +Z, the second +Y
                // and the third +X. A branch is chosen only on exact equality of all components,
                // so a flipped normal such as (0,0,-1) falls through to the general case.
                System.Windows.Media.Media3D.Vector3D normalInXYPlane = new System.Windows.Media.Media3D.Vector3D(0, 0, 1);
                System.Windows.Media.Media3D.Vector3D normalInYZPlane = new System.Windows.Media.Media3D.Vector3D(0, 1, 0);
                System.Windows.Media.Media3D.Vector3D normalInZXPlane = new System.Windows.Media.Media3D.Vector3D(1, 0, 0);

                //For X aixs

                if (normal.X == normalInXYPlane.X && normal.Y == normalInXYPlane.Y && normal.Z == normalInXYPlane.Z)
                {
                    // With a +Z normal the point is offset in X and Y only, so it stays in the
                    // circle's plane. Because cos²+sin²=1, its distance from the center equals the
                    // radius.
                    centerX = sketchCircle.Geometry3d.Center.X + (sketchCircle.Geometry3d.Radius * Math.Cos(30));
                    centerY = sketchCircle.Geometry3d.Center.Y + (sketchCircle.Geometry3d.Radius * Math.Sin(30));
                    centerZ = sketchCircle.Geometry3d.Center.Z;
                }
                else if (normal.X == normalInYZPlane.X && normal.Y == normalInYZPlane.Y && normal.Z == normalInYZPlane.Z)
                {
                    // With a +Y normal the offset uses X and Z, which lie in the plane
                    // perpendicular to that normal.
                    centerX = sketchCircle.Geometry3d.Center.X + (sketchCircle.Geometry3d.Radius * Math.Cos(30));
                    centerY = sketchCircle.Geometry3d.Center.Y;
                    centerZ = sketchCircle.Geometry3d.Center.Z + (sketchCircle.Geometry3d.Radius * Math.Sin(30));
                }
                else if (normal.X == normalInZXPlane.X && normal.Y == normalInZXPlane.Y && normal.Z == normalInZXPlane.Z)
                {
                    // With a +X normal the offset uses Y and Z.
                    centerX = sketchCircle.Geometry3d.Center.X;
                    centerY = sketchCircle.Geometry3d.Center.Y + (sketchCircle.Geometry3d.Radius * Math.Cos(30));
                    centerZ = sketchCircle.Geometry3d.Center.Z + (sketchCircle.Geometry3d.Radius * Math.Sin(30));
                }
                else
                {
                    System.Windows.Media.Media3D.Vector3D normalVector = new System.Windows.Media.Media3D.Vector3D(normal.X, normal.Y, normal.Z);
                    // Uses X as the reference axis unless the normal is nearly parallel to it, in
                    // which case Y is used, so the cross product below does not shrink toward
                    // zero.
                    System.Windows.Media.Media3D.Vector3D referenceAxis = Math.Abs(normalVector.X) < 0.9 ? new System.Windows.Media.Media3D.Vector3D(1, 0, 0) : new System.Windows.Media.Media3D.Vector3D(0, 1, 0);
                    // The cross product is perpendicular to the normal and so lies in the circle's
                    // plane. For a normal of (0, 0.6, 0.8) the reference is X and the result is
                    // (0, 0.8, -0.6).
                    System.Windows.Media.Media3D.Vector3D inPlaneDirection = System.Windows.Media.Media3D.Vector3D.CrossProduct(normalVector, referenceAxis);
                    // Normalizing makes the offset below exactly one radius long.
                    inPlaneDirection.Normalize();
                    centerX = sketchCircle.Geometry3d.Center.X + (sketchCircle.Geometry3d.Radius * inPlaneDirection.X);
                    centerY = sketchCircle.Geometry3d.Center.Y + (sketchCircle.Geometry3d.Radius * inPlaneDirection.Y);
                    centerZ = sketchCircle.Geometry3d.Center.Z + (sketchCircle.Geometry3d.Radius * inPlaneDirection.Z);
                }

                Point3d radiusPoint = new Point3d(centerX, centerY, centerZ);

                circle.Center = centerPoint;
                circle.Normal = normal;
                // The radius is stored as a vector from the center to the chosen point on the
                // circle, and its length equals the circle's radius.
                Vector3d radius = new Vector3d(radiusPoint.X - circle.Center.X, radiusPoint.Y - circle.Center.Y, radiusPoint.Z - circle.Center.Z);
                circle.Radius = radius;
                return circle;
            }
            catch(Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in creating circle: {ex.Message}", "CreateCircle");
                throw;
            }
        }

        /// <summary>
        /// Create ellipse geometry
        /// </summary>
        /// <param name="sketchEllipse"></param>
        /// <returns></returns>
        public static Ellipse CreateEllipse(Inventor.SketchEllipse sketchEllipse)
        {
            // A null sketch ellipse returns this default ellipse.
            Ellipse ellipse = new Ellipse();
            try
            {
                if (sketchEllipse != null)
                {
                    Vector majorAxisVector = sketchEllipse.Geometry3d.MajorAxisVector;
                    UnitVector normal = sketchEllipse.Geometry3d.Normal;
                    ellipse.Center = new Point3d(sketchEllipse.Geometry3d.Center.X, sketchEllipse.Geometry3d.Center.Y, sketchEllipse.Geometry3d.Center.Z);
                    ellipse.Normal = new Vector3d(normal.X, normal.Y, normal.Z);
                    // The major radius is stored as a vector taken from the major axis, and the
                    // minor radius is carried only as a ratio to it.
                    ellipse.MajorRadius = new Vector3d(majorAxisVector.X, majorAxisVector.Y, majorAxisVector.Z);
                    ellipse.RadiusRatio = sketchEllipse.Geometry3d.MinorMajorRatio;
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in creating ellipse: {ex.Message}", "CreateEllipse");
                throw;
            }

            return ellipse;
        }

        /// <summary>
        /// Create arc geometry
        /// </summary>
        /// <param name="sketchArc"></param>
        /// <returns></returns>
        public static Circle CreateCurve(Inventor.SketchArc sketchArc)
        {
            Circle circle = new Circle();
            try
            {
                if (sketchArc != null)
                {
                    Point3d centerPoint = new Point3d(sketchArc.Geometry3d.Center.X, sketchArc.Geometry3d.Center.Y, sketchArc.Geometry3d.Center.Z);
                    Vector3d normal = new Vector3d(sketchArc.Geometry3d.Normal.X, sketchArc.Geometry3d.Normal.Y, sketchArc.Geometry3d.Normal.Z);
                    // The arc becomes a circle whose radius vector points from the center to the
                    // arc's start point.
                    Point3d radiusPoint = new Point3d(sketchArc.Geometry3d.StartPoint.X, sketchArc.Geometry3d.StartPoint.Y, sketchArc.Geometry3d.StartPoint.Z);

                    circle.Center = centerPoint;
                    circle.Normal = normal;
                    Vector3d radius = new Vector3d(radiusPoint.X - circle.Center.X, radiusPoint.Y - circle.Center.Y, radiusPoint.Z - circle.Center.Z);
                    circle.Radius = radius;
                    // The parameter runs from 0 at the start point to the sweep angle, so the
                    // range covers only the arc's extent.
                    ParamRange range = new ParamRange() { High = sketchArc.Geometry3d.SweepAngle, Low = 0.0, Type = ParamRange.RangeType.Open };
                    circle.Range = range;
                }
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in creating arc: {ex.Message}", "CreateCurve");
                throw;
            }

            return circle;
        }

        /// <summary>
        /// Create line geometry
        /// </summary>
        /// <param name="sLine"></param>
        /// <returns></returns>
        public static Autodesk.GeometryPrimitives.Data.Line CreateLine(Inventor.SketchLine sLine)
        {
            // Unlike the circle and ellipse methods, a null line returns null.
            if (sLine == null)
                return null;

            try
            {
                Point startPoint = sLine.Geometry3d.StartPoint;
                Point endPoint = sLine.Geometry3d.EndPoint;
                // The direction is a unit vector, so a parameter value along the line equals the
                // distance from the start point.
                UnitVector direction = sLine.Geometry3d.Direction;
                Vector3d vector3D = new Vector3d(direction.X, direction.Y, direction.Z);
                Point3d sPoint = new Point3d(startPoint.X, startPoint.Y, startPoint.Z);

                // The range ends at the start-to-end distance; a line from (0,0,0) to (3,4,0) gets
                // the range 0 to 5.
                ParamRange paramRange = new ParamRange(ParamRange.RangeType.Open, 0.0, CalculateDistanceBetweenTwoPoints(endPoint, startPoint));
                Autodesk.GeometryPrimitives.Data.Line myLine = new Autodesk.GeometryPrimitives.Data.Line(sPoint, vector3D);
                myLine.Range = paramRange;
                return myLine;
            }
            catch (Exception ex)
            {
                StandardAddInServer.Logger.Error($"Error in creating line: {ex.Message}", "CreateLine");
                throw;
            }
        }

        /// <summary>
        /// Create a vertex with point data
        /// </summary>
        /// <param name="sketchPoint"></param>
        /// <param name="commonRenderStyle"></param>
        /// <returns></returns>
        public static ElementGeometry CreatePoint(Inventor.SketchPoint sketchPoint, RenderStyle commonRenderStyle)
        {
            if (sketchPoint != null)
            {
                var point = new Autodesk.GeometryPrimitives.Data.DX.DesignPoint(new Autodesk.GeometryPrimitives.Data.Point3d(sketchPoint.Geometry3d.X, sketchPoint.Geometry3d.Y, sketchPoint.Geometry3d.Z));
                // Wraps the point, together with the shared render style, into an element
                // geometry; a null sketch point returns null instead.
                return ElementDataModel.CreatePrimitiveGeometry(new GeometryProperties(point, commonRenderStyle, null));
            }

            return null;
        }


        /// <summary>
        /// Calculates the distance between two points in 3D space.
        /// </summary>
        /// <param name="firstPoint">The first point.</param>
        /// <param name="secondPoint">The second point.</param>
        /// <returns>The distance between the two points.</returns>
        public static double CalculateDistanceBetweenTwoPoints(Inventor.Point firstPoint, Inventor.Point secondPoint)
        {
            // If either point is missing the result is 0 rather than an exception.
            if (firstPoint == null || secondPoint == null)
                return 0;

            // Euclidean distance: the square root of the summed squared differences on each axis.
            return Math.Sqrt(Math.Pow((secondPoint.X - firstPoint.X), 2)
                                  + Math.Pow((secondPoint.Y - firstPoint.Y), 2)
                                  + Math.Pow((secondPoint.Z - firstPoint.Z), 2));
        }

        #endregion Public Methods
    }

    #endregion Public Methods
}
