/*
 * Sorts a primitive geometry's payload into a geometry container, a design point or a curve array,
 * and supplies factors for converting lengths to centimeters. GetPrimitivesData looks up the
 * geometry's length unit, then splits the geometry and bundles the three outcomes into a
 * PrimitiveData, where members that don't match the geometry's kind stay null. GetGeometryList
 * later flattens a container or a curve array back into one list.
 */
using Autodesk.DataExchange.DataModels;
using Autodesk.GeometryPrimitives.Data;
using Autodesk.GeometryPrimitives.Data.DX;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FDXApiService.Models
{
    public class PrimitiveData
    {
        public GeometryContainer GeometryContainer { get; set; }
        public DesignPoint DesignPoint { get; set; }
        public Curve[] Curves { get; set; }
    }
    public class FDXPrimitives
    {
        public PrimitiveData GetPrimitivesData(PrimitiveGeometry primitiveGeometry)
        {
            ConvertToCentimeter(primitiveGeometry.LengthUnit.ToString());
            SeparateThePrimitiveAccordingToType(primitiveGeometry, out GeometryContainer geometryContainer, out DesignPoint designPoint, out Curve[] curves);
            return new PrimitiveData { GeometryContainer = geometryContainer, DesignPoint = designPoint, Curves = curves };
        }

        /// <summary>
        /// All outputs start null, so a null geometry, or one of no handled kind, returns three
        /// nulls.
        /// </summary>
        public void SeparateThePrimitiveAccordingToType(PrimitiveGeometry primitiveGeometry, out GeometryContainer geometryContainer, out DesignPoint designPoint, out Curve[] curves)
        {
            geometryContainer = null;
            curves = null;
            designPoint = null;
            if (primitiveGeometry?.Geometry == null) return;

            switch (primitiveGeometry.Geometry)
            {
                case GeometryContainer dxContainer:
                    geometryContainer = dxContainer;
                    // A container with null Curves yields null curves, not an empty array.
                    curves = dxContainer.Curves?.ToArray();
                    break;
                case DesignPoint dxPoint:
                    designPoint = dxPoint;
                    break;
                default:
                    // A bare curve sequence gets both an array copy and a new container holding
                    // the same curves, so callers see the same shape as in the container case.
                    if (primitiveGeometry.Geometry is IEnumerable<Curve> curveList)
                    {
                        curves = curveList.ToArray();
                        geometryContainer = CreateGeometryContainer(curves);
                    }
                    break;
            }
        }

        public double ConvertToCentimeter(string inputUnit)
        {
            // Each factor is the number of centimeters in one input unit, and keys match
            // case-insensitively; for example " Feet " trims to "Feet" and gives 30.48.
            Dictionary<string, double> unitCalculation = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
            {
               { "centimeters", 1.0 },
               { "feet", 30.48 },
               { "meters", 100.0 },
               { "millimeters", 0.1 },
               { "inches", 2.54 },
               { "kilometers", 100000.0 }
            };
            // Null becomes an empty string, which matches no key, so a null unit and an unknown
            // unit both give a factor of 1.0.
            inputUnit = inputUnit?.Trim() ?? "";
            return unitCalculation.TryGetValue(inputUnit, out var factor) ? factor : 1.0;
        }

        public static List<Curve> GetGeometryList(GeometryContainer geometryContainer, Curve[] curves)
        {

            var geometryList = new List<Curve>();
            // Curves from the container take priority over the separate array, and the list is
            // empty when both are null.
            if (geometryContainer != null && geometryContainer.Curves != null)
            {
                geometryList.AddRange(geometryContainer.Curves);
            }
            else if (curves != null)
            {
                geometryList.AddRange(curves);
            }
            return geometryList;
        }
        private GeometryContainer CreateGeometryContainer(IEnumerable<Curve> sourceCurves)
        {
            if (sourceCurves == null) return null;

            var container = new GeometryContainer();
            foreach (var curve in sourceCurves)
            {
                container.Curves.Add(curve);
            }
            return container;
        }

        /// <summary>
        /// Multiplies by a factor such as one from ConvertToCentimeter; for example, 2 feet times
        /// 30.48 gives 60.96.
        /// </summary>
        public static double ConvertToUnit(double value, double unitValue)
        {
            return value * unitValue;
        }
    }
}
