using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.DataExchange.Core.Interface;
using Inventor;
using Application = Inventor.Application;
using Line = Inventor.SketchLine;
using Circle = Inventor.SketchCircle;
using Arc = Inventor.SketchArc;
using Ellipse = Inventor.SketchEllipse;

namespace InventorConnector.CADFramework.Models;

/// <summary>
/// Represents the primitives in the Inventor model.
/// </summary>
public class InventorPrimitives
{
    // Active Inventor document
    private Document document;

    /// <summary>
    /// Component count in the document.
    /// </summary> 
    internal int componentCount;

    /// <summary>
    /// Check the document for presence of components or sketches.
    /// </summary>
    /// <param name="InventorApp">Inventor application</param>
    /// <returns>Boolean flag to indicate if the document can be connected</returns>
    public (bool HasData, SketchContent Sketch) CheckForBlankDocument(Application InventorApp)
    {
        // The field is overwritten on every call, and both check methods read it, so they must run
        // after this assignment. With no active document the null-conditional comparisons both
        // fail and the method reports no data.
        document = InventorApp.ActiveDocument;
        if (document?.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
        {
            return CheckAssemblyDocument();
        }

        if (document?.DocumentType == DocumentTypeEnum.kPartDocumentObject)
        {
            return CheckPartDocument();
        }

        // Any other document type, or no active document, counts as blank.
        return (false, SketchContent.Empty);
    }

    /// <summary>
    /// Check the assembly document for presence of components or sketches.
    /// </summary>
    /// <returns>Boolean flag for data presence and the sketch content.</returns>
    private (bool HasData, SketchContent Sketch) CheckAssemblyDocument()
    {
        AssemblyDocument assemblyDocument = document as AssemblyDocument;

        var assemblyComponentDefinition = assemblyDocument?.ComponentDefinition;
        if (assemblyComponentDefinition == null)
        {
            return (false, SketchContent.Empty);
        }

        var oc = assemblyComponentDefinition.Occurrences;
        // componentCount is updated only on the assembly path. A part check leaves the value from
        // the previous call.
        componentCount = oc.Count;

        var sketch = CheckPrimitiveData(assemblyComponentDefinition);
        if (sketch.HasAny)
        {
            return (true, sketch);
        }

        // With no sketch primitives, the assembly counts as data only if it has at least one
        // occurrence.
        return oc.Count < 1 ? (false, sketch) : (true, sketch);
    }

    /// <summary>
    /// Check the part document for presence of  sketches.
    /// </summary>
    /// <returns>Boolean flag for data presence and the sketch content.</returns>
    private (bool HasData, SketchContent Sketch) CheckPartDocument()
    {
        PartDocument partDocument = document as PartDocument;

        var partComponentDefinition = partDocument?.ComponentDefinition;
        if (partComponentDefinition == null)
        {
            return (false, SketchContent.Empty);
        }

        var sketchContent = SketchContent.Empty;

        // If the part has features like box or holes, then the sketch check is not done.
        if (partComponentDefinition.Features.Count > 0)
        {
            // When the part has features, sketches are not collected, so the returned sketch
            // content stays Empty even on success. Data presence then depends only on at least one
            // surface body.
            var surfaceBodies = partComponentDefinition.SurfaceBodies;

            if (surfaceBodies == null || surfaceBodies.Count == 0)
            {
                return (false, sketchContent);
            }
        }
        else
        {
            // A part without features counts as data only if its sketches hold at least one
            // primitive.
            sketchContent = CheckPrimitiveData(partComponentDefinition);
            if (!sketchContent.HasAny)
            {
                return (false, sketchContent);
            }
        }

        return (true, sketchContent);
    }

    /// <summary>
    /// Get all sketch primitives from the planar sketches collection.
    /// </summary>
    /// <param name="sketches">Planar sketches collection to get sketch primitives from.</param>
    /// <returns>An object that contains the collection of Lines, Circles, Arcs, Ellipses and Points</returns>
    public static SketchContent GetSketch(PlanarSketches sketches)
    {
        var lines = new List<Line>();
        var circles = new List<Circle>();
        var arcs = new List<Arc>();
        var ellipses = new List<Ellipse>();
        var points = new List<SketchPoint>();

        // Inventor collections are 1-based, so the loop runs from 1 through Count inclusive.
        for (var i = 1; i <= sketches.Count; i++)
        {
            lines.AddRange(sketches[i].SketchLines.Cast<Line>());
            circles.AddRange(sketches[i].SketchCircles.Cast<Circle>());
            arcs.AddRange(sketches[i].SketchArcs.Cast<Arc>());
            ellipses.AddRange(sketches[i].SketchEllipses.Cast<Ellipse>());
            // Only points with an empty OwnedBy are kept, so points belonging to lines, arcs or
            // other entities are not listed a second time as standalone points.
            points.AddRange(sketches[i].SketchPoints.Cast<SketchPoint>()
                .Where(s => s.OwnedBy.Count == 0));
        }

        // The lists are already filled, so HasAny and TotalCount on the result do not enumerate
        // the COM collections again.
        return new SketchContent(lines, circles, arcs, ellipses, points);
    }

    /// <summary>
    /// Check for sketch primitves exists in the collection of assembly document sketches.
    /// If present, collect and prepare the data
    /// </summary>
    /// <param name="assemblyComponentDefinition">Assembly definition</param>
    internal static SketchContent CheckPrimitiveData(AssemblyComponentDefinition assemblyComponentDefinition)
    {
        var sketches = assemblyComponentDefinition.Sketches;
        // No sketches returns the shared Empty instance rather than a new one.
        if (sketches.Count == 0)
        {
            return SketchContent.Empty;
        }

        // Get all sketch primitives from the planar sketches collection
        return GetSketch(sketches);
    }

    /// <summary>
    /// Check for sketch primitves exists in the collection of part document sketches.
    /// If present, collect and prepare the data
    /// </summary>
    /// <param name="partComponentDefinition">Part definition</param>
    private static SketchContent CheckPrimitiveData(PartComponentDefinition partComponentDefinition)
    {
        var sketches = partComponentDefinition.Sketches;
        if (sketches.Count == 0)
        {
            return SketchContent.Empty;
        }

        // Get all sketch primitives from the planar sketches collection
        return GetSketch(sketches);
    }
}
