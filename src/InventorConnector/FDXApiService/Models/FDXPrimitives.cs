/*
 * Sorts a Data Exchange primitive geometry into a geometry container, a single design point or a
 * curve array, and provides helpers for unit factors. GetPrimitivesData hands the type test to
 * SeparateThePrimitiveAccordingToType and packs whichever outputs were set into a PrimitiveData,
 * leaving the others null. A bare curve sequence is wrapped into a new container, so callers that
 * read either the container or the curves see the same curves. ConvertToCentimeter maps a unit
 * name to a centimeter factor, which ConvertToUnit multiplies a value by.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataExchange;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.Interface;
using Autodesk.GeometryPrimitives.Data;
using Autodesk.GeometryPrimitives.Data.DX;
using InventorConnector.Helpers;

namespace InventorConnector.FDXApiService.Models
{
    /// <summary>
    /// Holds the sorted result. A container input sets both GeometryContainer and Curves, a point
    /// sets only DesignPoint, and all three stay null when the geometry is missing or of another
    /// type.
    /// </summary>
    public class PrimitiveData
    {
        #region Public Properties

        public GeometryContainer? GeometryContainer { get; set; }
        public DesignPoint? DesignPoint { get; set; }
        public Curve[]? Curves { get; set; }

        #endregion
    }

    public class FDXPrimitives
    {
        #region Public Methods

        public PrimitiveData GetPrimitivesData(PrimitiveGeometry primitiveGeometry)
        {
            // The unit is turned into text before the lookup, so both an enum and a string work,
            // and an unknown name gives the factor 1.
            double lengthUnitValue = ConvertToCentimeter($"{primitiveGeometry.LengthUnit}");
            GeometryContainer? geometryContainer;
            DesignPoint? designPoint;
            Curve[]? curves = null;

            SeparateThePrimitiveAccordingToType(primitiveGeometry, out geometryContainer, out designPoint, out curves);

            var primitiveData = new PrimitiveData
            {
                GeometryContainer = geometryContainer,
                DesignPoint = designPoint,
                Curves = curves
            };

            return primitiveData;
        }

        /// <summary>
        /// Clears all three outputs first so every return path leaves them defined. The checks run
        /// in the order container, design point, curve sequence, and a geometry of any other type
        /// leaves all outputs null.
        /// </summary>
        public void SeparateThePrimitiveAccordingToType(PrimitiveGeometry primitiveGeometry, out GeometryContainer? geometryContainer, out DesignPoint? designPoint, out Curve[]? curves)
        {
            geometryContainer = null;
            curves = null;
            designPoint = null;

            if (primitiveGeometry?.Geometry == null)
            {
                return;
            }

            if (primitiveGeometry.Geometry is GeometryContainer container)
            {
                geometryContainer = container;
                // Copies the container's curves into an array, so Curves matches what the
                // container holds at this moment.
                curves = geometryContainer.Curves.ToArray();
            }
            else if (primitiveGeometry.Geometry is DesignPoint designPoints)
            {
                designPoint = designPoints;
            }
            else if (primitiveGeometry.Geometry is IEnumerable<Curve> curvesEnumerable)
            {
                curves = curvesEnumerable.ToArray();
                // Wraps the loose curves so the container output is filled just as it is for a
                // container input.
                geometryContainer = CreateGeometryContainer(curves);
            }
        }

        /// <summary>
        /// Looks up the factor case-insensitively after trimming, so "  Inches " gives 2.54. A null
        /// or unrecognised name yields 1, which treats the value as already in centimeters.
        /// </summary>
        public double ConvertToCentimeter(string inputUnit)
        {
            Dictionary<string, double> units = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
    {
        { "centimeters", 1 },
        { "feet", 30.48 },
        { "meters", 100 },
        { "millimeters", 0.1 },
        { "inches", 2.54 },
        { "kilometers", 100000 }
    };

            inputUnit = inputUnit?.Trim() ?? "";
            return units.TryGetValue(inputUnit, out double factorInCentimeter) ? factorInCentimeter : 1;
        }

        #endregion Public Methods

        #region Private Methods

      

        /// <summary>
        /// Container curves take priority over the array. If the container or its Curves is null
        /// the array is used, and with neither the result is an empty list, never null.
        /// </summary>
        public static List<Curve> GetGeometryList(GeometryContainer geometryContainer, Curve[]? curves)
        {
            List<Curve> geometryList = new List<Curve>();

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

        /// <summary>
        /// Returns null for a null sequence; otherwise adds each curve, in order, to a fresh
        /// container.
        /// </summary>
        private GeometryContainer? CreateGeometryContainer(IEnumerable<Curve> sourceCurves)
        {
            if (sourceCurves == null)
                return null;
            var geometryContainer = new GeometryContainer();
            foreach (var curve in sourceCurves)
            {
                geometryContainer.Curves.Add(curve);
            }
            return geometryContainer;
        }

        /// <summary>
        /// Multiplies by a factor from ConvertToCentimeter; for example, 5 with the inches factor
        /// 2.54 gives 12.7.
        /// </summary>
        public static double ConvertToUnit(double value, double unitValue)
        {
            return value * unitValue;
        }

        #endregion Private Methods
    }
}
