using System.Collections.Generic;
using System.Linq;
using Inventor;

namespace InventorConnector.CADFramework.Models;

/// <summary>
/// Represents the sketch primitives collected from the Inventor document.
/// </summary>
public sealed class SketchContent
{
    /// <summary>
    /// Sketch lines.
    /// </summary>
    public IEnumerable<SketchLine> Lines { get; }

    /// <summary>
    /// Sketch circles.
    /// </summary>
    public IEnumerable<SketchCircle> Circles { get; }

    /// <summary>
    /// Sketch arcs.
    /// </summary>
    public IEnumerable<SketchArc> Arcs { get; }

    /// <summary>
    /// Sketch ellipses.
    /// </summary>
    public IEnumerable<SketchEllipse> Ellipses { get; }

    /// <summary>
    /// Sketch points.
    /// </summary>
    public IEnumerable<SketchPoint> Points { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SketchContent"/> class.
    /// </summary>
    public SketchContent(
        IEnumerable<SketchLine>? lines,
        IEnumerable<SketchCircle>? circles,
        IEnumerable<SketchArc>? arcs,
        IEnumerable<SketchEllipse>? ellipses,
        IEnumerable<SketchPoint>? points)
    {
        // Null inputs become empty sequences, so the properties are never null. Inputs are stored
        // as given, so HasAny and TotalCount enumerate them again on every call. A lazy query
        // passed in would re-run each time.
        Lines = lines ?? [];
        Circles = circles ?? [];
        Arcs = arcs ?? [];
        Ellipses = ellipses ?? [];
        Points = points ?? [];
    }

    /// <summary>
    /// Returns <c>true</c> when at least one sketch primitive is present.
    /// </summary>
    public bool HasAny => Lines.Any() || Circles.Any() || Arcs.Any() || Ellipses.Any() || Points.Any();

    /// <summary>
    /// Total count of all sketch primitives.
    /// </summary>
    public int TotalCount => Lines.Count() + Circles.Count() + Arcs.Count() + Ellipses.Count() + Points.Count();

    /// <summary>
    /// Empty instance representing no sketch content.
    /// </summary>
    public static readonly SketchContent Empty = new(null, null, null, null, null);
}
