/*
 * Adds one point to an Inventor planar sketch from X and Y coordinates; it returns without change
 * when the application or sketch is null or a coordinate is NaN or infinite, and it logs any
 * exception instead of passing it to the caller.
 */
using System;
using Autodesk.DataExchange.Core.Interface;
using Inventor;
using Application = Inventor.Application;
using Math = System.Math;

namespace InventorConnector.CADFramework.Models;

/// <summary>
/// Inventor API for Sketches
/// </summary>
public static class InvSketchApi
{
    /// <summary>
    /// Create points in sketch
    /// </summary>
    /// <param name="X">X-coordinate</param>
    /// <param name="Y">Y-coordinate</param>
    /// <param name="application">Inventor Application</param>
    /// <param name="sketch">Sketch in part/assembly document</param>
    public static void CreatePoint(double X, double Y, Application application, PlanarSketch sketch)
    {
        try
        {
            // A null application or sketch returns silently and writes no log entry.
            if (application is null || sketch is null)
            {
                return;
            }

            // Guard against non-finite coordinates (NaN or Infinity).
            if (double.IsNaN(X) || double.IsNaN(Y) || double.IsInfinity(X) || double.IsInfinity(Y))
            {
                // A skipped non-finite point is logged at Information level, not as an error.
                StandardAddInServer.Logger?.Information(
                    $"Skipping sketch point with non-finite coordinates (NaN or Infinity) — point=({X},{Y}), sketch={sketch?.Name}",
                    "CreatePoint");
                return;
            }

            Point2d point = application.TransientGeometry.CreatePoint2d(X, Y);
            if (point is not null)
            {
                // The true argument is the Inventor API hole-center flag.
                sketch.SketchPoints.Add(point, true);
            }
        }
        catch (Exception ex)
        {
            // HResult is printed in hex so COM failure codes can be read directly.
            StandardAddInServer.Logger?.Error(
                $"Error in InvSketchApi.CreatePoint: {ex.Message} | HResult=0x{ex.HResult:X} | sketch={sketch?.Name} | point=({X},{Y})",
                "CreatePoint");
        }
    }
}
