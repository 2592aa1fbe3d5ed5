/*
 * Draws primitive geometry from a data exchange as sketch entities in the active Inventor
 * document. ProcessPrimitiveGeometry flattens the geometries of all elements, resets the static
 * DXPrimitives helper and records the exchange id. ProcessGeometryValue then finds or creates a
 * planar sketch named "Sketch_" plus that id and suspends sketch and screen updates. For each
 * PrimitiveGeometry it converts the length unit and hands points and curves to InvSketchApi and
 * ReadPrimitives. Because ProcessGeometryValue reads exchangeID and DXPrimitives, a direct call
 * relies on ProcessPrimitiveGeometry having run first.
 */
using Autodesk.DataExchange.Configuration;
using Autodesk.DataExchange.DataModels;
using Autodesk.GeometryPrimitives.Data;
using Autodesk.GeometryPrimitives.Data.DX;
using Inventor;
using InvAddIn.ReadPrimitives;
using InventorConnector;
using Inventor24CADUtility.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Curve = Autodesk.GeometryPrimitives.Data.Curve;
using Line = Autodesk.GeometryPrimitives.Data.Line;
using Polyline = Autodesk.GeometryPrimitives.Data.Polyline;
using Circle = Autodesk.GeometryPrimitives.Data.Circle;
using Ellipse = Autodesk.GeometryPrimitives.Data.Ellipse;

namespace InvAddIn.ConnectorReadWriteModel
{
    internal class LoadPrimitivesIntoInv
    {
        public string exchangeID;
        /// <summary>
        /// Static, so it is shared by every instance and replaced on each non-empty
        /// ProcessPrimitiveGeometry call.
        /// </summary>
        public static FDXApiService.Models.FDXPrimitives DXPrimitives { get; set; }
        public bool ProcessPrimitiveGeometry(Dictionary<Element, IEnumerable<ElementGeometry>> primitiveGeometries, string exchange_ID)
        {
              bool flag = false;
            try
            {
                // An empty dictionary returns false before DXPrimitives or exchangeID are touched.
                // A null dictionary throws, and the catch below logs and rethrows.
                if (primitiveGeometries.Count == 0)
                {
                    return flag;
                }
                else
                {
                    DXPrimitives = new();
                    exchangeID = exchange_ID;
                    // Flattens the per-element geometry lists into one sequence. The sequence is
                    // lazy, so each Any, Count and foreach downstream enumerates it again.
                    IEnumerable<ElementGeometry> listOfElementGeometry = primitiveGeometries.SelectMany(g => g.Value);
                    flag = ProcessGeometryValue(listOfElementGeometry);
                    return flag;
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error("Error in Importing Primitive Geometries: " + ex.Message, ex.Message);
                throw;
            }
        }

        public  bool ProcessGeometryValue(IEnumerable<ElementGeometry> geometries)
        {
            if (!geometries.Any())
                return false;

            bool flag = false;
            PlanarSketch sketch = null;

            try
            {
                var primitiveGeometry = geometries.Where(geom => geom is PrimitiveGeometry);

                if (primitiveGeometry.Count() == 0)
                    return flag;

                // FindSketch returns null when the active document is neither a part nor an
                // assembly, or when the lookup fails. Setting DeferUpdates then throws, and the
                // outer catch logs and rethrows.
                sketch = FindSketch(exchangeID);
                sketch.DeferUpdates = true;
                // Screen updating is turned off only after a sketch exists. The finally block
                // restores both settings whenever sketch is non-null, so it always undoes this.
                ConnectorInventorModel.InventorApp.ScreenUpdating = false;

                foreach (var geom in primitiveGeometry)
                {
                    try
                    {
                        if (geom is PrimitiveGeometry primitive)
                        {
                            // The primitive's length unit becomes a factor that ConvertToUnit and
                            // ReadPrimitives apply to coordinates, since Inventor's API works in
                            // centimetres.
                            var unitValue = DXPrimitives.ConvertToCentimeter(primitive.LengthUnit.ToString());
                            var pts = DXPrimitives.GetPrimitivesData(primitive);

                            var dp = pts.DesignPoint;
                            var gc = pts.GeometryContainer;
                            var crvs = pts.Curves;

                            CreatePrimitives(sketch, primitive, crvs, gc, dp, unitValue);

                            flag = true;
                        }
                    }
                    catch
                    {
                        // A failed primitive is skipped without logging so the rest still draw,
                        // and flag reports only the last primitive. With three primitives where
                        // only the last fails, the result is false; where only the first fails, it
                        // is true.
                        flag = false;
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error($"Error in loading primitive geometry: {ex.Message}", nameof(ProcessGeometryValue));
                throw;
            }
            finally
            {
                if (sketch != null)
                {
                    sketch.DeferUpdates = false;
                    ConnectorInventorModel.InventorApp.ScreenUpdating = true;
                }
            }

        }

        private void CreatePrimitives(PlanarSketch sketch, PrimitiveGeometry primitiveGeometry, Curve[] curves, GeometryContainer geoContainer, DesignPoint designPoint, double unitValue)
        {
            // A design point becomes a sketch point from its X and Y only, as the sketch is
            // planar. The curves below are still drawn for every primitive, whether it is a point
            // or not.
            if (primitiveGeometry.Geometry is DesignPoint)
            {
                var point = designPoint.Geometry.Position;
                InvSketchApi.CreatePoint(FDXApiService.Models.FDXPrimitives.ConvertToUnit(point.X, unitValue), FDXApiService.Models.FDXPrimitives.ConvertToUnit(point.Y, unitValue), ConnectorInventorModel.InventorApp, sketch);
            }
            var geometryList = FDXApiService.Models.FDXPrimitives.GetGeometryList(geoContainer, curves);
            CreateCurves(sketch, geometryList, unitValue);
        }

        /// <summary>  
        /// Utilize Sketch.Name to add some unique ID which will be later used to identify the sketch  
        /// </summary>  
        private PlanarSketch FindSketch(string exchangeID)
        {
            try
            {
                // Uses the application's active document, not a document passed in by a caller.
                // Errors are logged and end in null.
                Document activeDocument = ConnectorInventorModel.InventorApp.ActiveDocument;

                if (activeDocument is PartDocument partDocument)
                {
                    PartComponentDefinition partComponentDefinition = partDocument.ComponentDefinition;
                    return ProcessSketches(partComponentDefinition.Sketches, exchangeID);
                }
                else if (activeDocument is AssemblyDocument assemblyDocument)
                {
                    AssemblyComponentDefinition assemblyComponentdefinition = assemblyDocument.ComponentDefinition;
                    return ProcessSketches(assemblyComponentdefinition.Sketches, exchangeID);
                }
            }
            catch (Exception ex)
            {
                InventorConnector2027.StandardAddInServer.Logger.Error($"Error in processing the sketch: {ex.Message}", nameof(FindSketch));
            }

            return null;
            
        }

        private PlanarSketch ProcessSketches(PlanarSketches Sketches, string exchangeID)
        {
            bool flag = false;
            PlanarSketch sketch = null;

                // Inventor collections are 1-based, so the loop runs from 1 to Count.
                for (var i = 1; i <= Sketches.Count; i++)
                {
                    var sketchName = Sketches[i].Name;
                    // Substring(7) drops the seven-character "Sketch_" prefix that CreateSketch
                    // writes, so "Sketch_abc" matches exchangeID "abc". The prefix itself is not
                    // checked, and a name of exactly seven characters compares as an empty string.
                    if (sketchName != null && sketchName.Length >= 7 && sketchName.Substring(7) == exchangeID)
                    {
                        sketch = Sketches[i];
                        flag = true;
                        break;
                    }
                }
                // When no sketch matches, a new one is created on the active document, so repeated
                // loads of one exchange reuse one sketch.
                if (!flag)
                    sketch = CreateSketch(exchangeID);

                return sketch;
            
        }

        private PlanarSketch CreateSketch(string exchangeID)
        {
            PlanarSketch sketch = null;

            Document activeDocument = ConnectorInventorModel.InventorApp.ActiveDocument;

            if (activeDocument is PartDocument partDocument)
            {
                PartComponentDefinition partComponentDefinition = partDocument.ComponentDefinition;

                // The sketch is placed on the third work plane of the definition (the collection
                // is 1-based), with face edges not projected.
                sketch = partComponentDefinition.Sketches.Add(partComponentDefinition.WorkPlanes[3], false);
                sketch.Name = ("Sketch_" + exchangeID).ToString();
            }
            else if (activeDocument is AssemblyDocument assemblyDocument)
            {
                AssemblyComponentDefinition assemblyComponentdefinition = assemblyDocument.ComponentDefinition;

                sketch = assemblyComponentdefinition.Sketches.Add(assemblyComponentdefinition.WorkPlanes[3], false);
                sketch.Name = ("Sketch_" + exchangeID).ToString();
            }
            // Null when the active document is neither a part nor an assembly.
            return sketch;
        }
        public void CreateCurves(PlanarSketch sketch, List<Curve> geometryList, double unitValue)
        {
            var rp = new InvAddIn.ReadPrimitives.ReadPrimitives();

            foreach (var geometry in geometryList)
            {
                // Each curve is dispatched by runtime type to ReadPrimitives with the same unit
                // factor. Curve types other than line, polyline, circle and ellipse are skipped
                // silently.
                switch (geometry)
                {
                    case Line line:
                        rp.CreateLine(line, sketch, unitValue);
                        break;
                    case Polyline plyline:
                        rp.CreatePolylineSegments(plyline, sketch, unitValue);
                        break;
                    case Circle circle:
                        rp.CreateCircle(circle, sketch, unitValue);
                        break;
                    case Ellipse ellipse:
                        rp.CreateEllipse(ellipse, sketch, unitValue);
                        break;
                    default:
                        break;
                }
            }

        }
    }
}
