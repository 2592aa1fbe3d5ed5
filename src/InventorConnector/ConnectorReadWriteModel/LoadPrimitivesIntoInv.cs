/*
 * Draws primitive geometry from an exchange as 2D entities in one planar sketch of the active
 * Inventor document. ProcessPrimitiveGeometry resets the shared static DXPrimitives helper,
 * records the exchange ID and flattens all element geometries. ProcessGeometryValue then finds or
 * creates the sketch named with the "Sketch_" prefix plus that ID, suspends sketch and screen
 * updates, and passes each primitive's converted data to CreatePrimitives. CreatePrimitives adds a
 * point for a design point and hands the curve list to CreateCurves, which dispatches lines,
 * polylines, circles and ellipses to ReadPrimitives. Calls must go through
 * ProcessPrimitiveGeometry first, since the later methods read DXPrimitives and exchangeID set
 * there.
 */
using Autodesk.DataExchange.DataModels;
using Autodesk.GeometryPrimitives.Data.DX;
using Inventor;
using static InventorConnector.StandardAddInServer;
using System;
using System.Collections.Generic;
using System.Linq;
using static InventorConnector.CADFramework.Models.InvSketchApi;
using static InventorConnector.ReadPrimitives.ReadPrimitives;
using Curve = Autodesk.GeometryPrimitives.Data.Curve;
using FDXPrimitives = InventorConnector.FDXApiService.Models.FDXPrimitives;
using Line = Autodesk.GeometryPrimitives.Data.Line;
using Point3d = Autodesk.GeometryPrimitives.Data.Point3d;
using Polyline = Autodesk.GeometryPrimitives.Data.Polyline;
using ReadPrimitives = InventorConnector.ReadPrimitives.ReadPrimitives;
using Circle = Autodesk.GeometryPrimitives.Data.Circle;
using Ellipse = Autodesk.GeometryPrimitives.Data.Ellipse;


namespace InventorConnector.ConnectorReadWriteModel
{
    internal class LoadPrimitivesIntoInv
    {
        /// <summary>
        /// Set by ProcessPrimitiveGeometry and read by ProcessGeometryValue to pick the target
        /// sketch.
        /// </summary>
        public string exchangeID;

        //Constant for Appending prefix to the sketch
        private const string SketchPrefix = "Sketch_";

        /// <summary>
        /// Static, so it is shared across instances and replaced on each non-empty
        /// ProcessPrimitiveGeometry call.
        /// </summary>
        public static FDXPrimitives DXPrimitives { get; set; }

        public bool ProcessPrimitiveGeometry(Dictionary<Autodesk.DataExchange.DataModels.Element, System.Collections.Generic.IEnumerable<ElementGeometry>> primitiveGeometries, string exchange_ID)
        {
            bool result = false;

            try
            {
                // An empty dictionary returns false before DXPrimitives or exchangeID are touched,
                // so both keep their previous values.
                if (primitiveGeometries.Count == 0)
                {
                    return result;
                }

                DXPrimitives = new FDXPrimitives();

                exchangeID = exchange_ID;

                // Geometries from every element are merged into one sequence, so all of them land
                // in the same sketch for this exchange.
                IEnumerable<ElementGeometry> allGeometries = primitiveGeometries.SelectMany((g) => g.Value);

                result = ProcessGeometryValue(allGeometries);

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error in Importing Primitive Geometries: " + ex.Message, nameof(ProcessPrimitiveGeometry));
                throw;
            }

        }

        public bool ProcessGeometryValue(IEnumerable<ElementGeometry> geometries)
        {
            if (!geometries.Any())
            {
                return false;
            }
            bool result = false;

            PlanarSketch sketch = null;

            try
            {
                // Non-primitive geometries are filtered out; if none remain the method returns
                // false without finding or creating a sketch.
                IEnumerable<ElementGeometry> primitiveGeometry = geometries.Where(geom => geom is PrimitiveGeometry);
                if (primitiveGeometry.Count() == 0)
                {
                    return result;
                }
                sketch = FindSketch(exchangeID);

                // Sketch recompute and screen refresh are suspended for the whole batch and
                // restored in finally.
                sketch.DeferUpdates = true;

                ConnectorInventorModel.InventorApp.ScreenUpdating = false;

                foreach (ElementGeometry geometry in primitiveGeometry)
                {
                    try
                    {
                        if (geometry is PrimitiveGeometry primitiveGeo)
                        {
                            string? unitValue = primitiveGeo.LengthUnit.ToString();
                            // The factor derived from the geometry's length unit is passed down so
                            // every coordinate is scaled by ConvertToUnit when drawn.
                            double convertedValue = DXPrimitives.ConvertToCentimeter(unitValue);

                            var primitiveData = DXPrimitives.GetPrimitivesData(primitiveGeo);
                            DesignPoint designPoint = primitiveData.DesignPoint;
                            GeometryContainer geoContainer = primitiveData.GeometryContainer;
                            Curve[] curves = primitiveData.Curves;

                            CreatePrimitives(sketch, primitiveGeo, curves, geoContainer, designPoint, convertedValue);

                            result = true;
                        }
                    }
                    catch
                    {
                        // A failing primitive is skipped and clears the flag, so the returned
                        // value reflects the outcome of the last primitive processed.
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in loading primitive geometry: {ex.Message}", nameof(ProcessGeometryValue));
                throw;
            }
            finally
            {
                // Updates are restored only when a sketch was obtained, matching the point where
                // they were switched off.
                if (sketch != null)
                {
                    sketch.DeferUpdates = false;
                    ConnectorInventorModel.InventorApp.ScreenUpdating = true;
                }

            }
            return result;
        }

        public void CreatePrimitives(PlanarSketch sketch, PrimitiveGeometry primitiveGeometry, Curve[] curves, GeometryContainer geoContainer, DesignPoint designPoint, double unitValue)
        {
            // A design point yields one sketch point from its X and Y only, since the sketch is
            // planar; the curve list below is still built and drawn for every primitive.
            if (primitiveGeometry.Geometry is DesignPoint)
            {
                Point3d point = designPoint.Geometry.Position;
                var xValue = FDXPrimitives.ConvertToUnit(point.X, unitValue);
                var yValue = FDXPrimitives.ConvertToUnit(point.Y, unitValue);
                CreatePoint((xValue), (yValue), ConnectorInventorModel.InventorApp, sketch);
            }

            // Get the list of geometries
            List<Curve> geometryList = FDXPrimitives.GetGeometryList(geoContainer, curves);

            // Create each curves, polyline and polycurve in Sketch
            CreateCurves(sketch, geometryList, unitValue);
        }

        private PlanarSketch FindSketch(string exchangeID)
        {
            try
            {
                // The sketch is looked up in the application's active document, not in a document
                // passed by the caller.
                Document document = ConnectorInventorModel.InventorApp.ActiveDocument;

                if (document is PartDocument partDocument)
                {
                    PartComponentDefinition partCompDef = partDocument.ComponentDefinition;
                    return ProcessSketches(partCompDef.Sketches, exchangeID);
                }
                else if (document is AssemblyDocument assemblyDocument)
                {
                    AssemblyComponentDefinition assemblyCompDef = assemblyDocument.ComponentDefinition;
                    return ProcessSketches(assemblyCompDef.Sketches, exchangeID);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed here, leaving null as the result.
                Logger.Error($"Error in processing the sketch: {ex.Message}", nameof(FindSketch));
            }

            return null;
        }

        private PlanarSketch ProcessSketches(PlanarSketches sketches, string exchangeID)
        {
            bool sketchFound = false;
            PlanarSketch planarSketch = null;

            // Inventor collections are indexed from 1, hence the bounds. Example: for exchange ID
            // "abc" a sketch named "Sketch_abc" matches, and the first match wins.
            for (int i = 1; i <= sketches.Count; i++)
            {
                if (sketches[i].Name.StartsWith(SketchPrefix, StringComparison.Ordinal) &&
                    sketches[i].Name.Substring(SketchPrefix.Length) == exchangeID)
                {
                    planarSketch = (PlanarSketch)sketches[i];
                    sketchFound = true;
                    break;
                }
            }

            if (!sketchFound)
            {
                // No matching sketch means a new one is created and named so the next import of
                // the same exchange reuses it.
                planarSketch = CreateSketch(exchangeID);
            }
            return planarSketch;
        }

        private PlanarSketch CreateSketch(string exchangeID)
        {
            PlanarSketch planarSketch = null;

            // Returns null when the active document is neither a part nor an assembly.
            Document document = ConnectorInventorModel.InventorApp.ActiveDocument;

            if (document is PartDocument partDocument)
            {
                PartComponentDefinition partCompDef = partDocument.ComponentDefinition;

                //Add the sketch to the XY plane
                planarSketch = (PlanarSketch)partCompDef.Sketches.Add(partCompDef.WorkPlanes[3]);
                // The name must keep the prefix-plus-ID form, since ProcessSketches finds the
                // sketch by that exact name.
                planarSketch.Name = (SketchPrefix + exchangeID).ToString();
            }
            else
            if (document is AssemblyDocument assemblyDocument)
            {
                AssemblyComponentDefinition assemblyCompDef = assemblyDocument.ComponentDefinition;

                // Add the sketch to the XY plane
                planarSketch = (PlanarSketch)assemblyCompDef.Sketches.Add(assemblyCompDef.WorkPlanes[3]);
                planarSketch.Name = (SketchPrefix + exchangeID).ToString();
            }

            return planarSketch;
        }

        public void CreateCurves(PlanarSketch sketch, List<Curve> geometryList, double unitValue)
        {
            // One ReadPrimitives instance creates every entity for this call, each scaled by
            // unitValue.
            ReadPrimitives.ReadPrimitives createSketch = new ReadPrimitives.ReadPrimitives();
            foreach (var geometry in geometryList)
            {
                // Only these four curve types are drawn; any other curve in the list is passed
                // over without error.
                switch (geometry)
                {
                    case Line line:
                        createSketch.CreateLine(line, sketch, unitValue);
                        break;
                    case Polyline polyline:
                        createSketch.CreatePolylineSegments(polyline, sketch, unitValue);
                        break;
                    case Circle circle:
                        createSketch.CreateCircle(circle, sketch, unitValue);
                        break;
                    case Ellipse ellipse:
                        createSketch.CreateEllipse(ellipse, sketch, unitValue);
                        break;
                }
            }
        }
    }
}
