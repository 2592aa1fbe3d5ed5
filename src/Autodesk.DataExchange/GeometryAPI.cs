using System;
using Microsoft.Extensions.Logging;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Insights;

namespace Autodesk.DataExchange
{
    /// <summary>
    /// An enumeration to define the geometry filter a user expects to see when they call
    ///  GetGeometry(lmv id).
    /// </summary>
    [Flags]
    public enum GeometryFilters
    {
        /// <summary>
        /// All covers Brep, Mesh, Primitive and Custom but leaves out File, so File output has to
        /// be requested as its own flag.
        /// </summary>
        All = Brep | Mesh | Primitive | Custom,
        Brep = 1 << 0,
        Mesh = 1 << 1,
        Primitive = 1 << 2,
        Custom = 1 << 3,
        File = 1 << 4,
        // Other names the SDK's variants and their callers use for the filters above.
        BRep = Brep,
        Curve = Primitive,
    };

    /// <summary>
    /// An enumeration to define the supported Brep output format
    /// </summary>
    public enum BrepOutputFormat
    {
        STEP,
    };

    /// <summary>
    /// An enumeration to define the supported Mesh output format
    /// </summary>
    public enum MeshOutputFormat
    {
        OBJ,
        Mesh,
    };
}
