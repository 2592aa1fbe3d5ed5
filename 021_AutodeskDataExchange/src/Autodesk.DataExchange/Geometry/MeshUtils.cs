using System.Collections.Generic;
using Autodesk.GeometryUtilities.MeshAPI;
using Autodesk.GeometryUtilities.SDK;
using Google.Protobuf.Collections;
using FDXIdSetSet = FDX.Proto.IdSetSet;

namespace Autodesk.DataExchange.Geometry
{
    /// <summary>
    /// Style information of a mesh given as geometry (not as a file) to the geometry library.
    /// </summary>
    internal static class MeshUtils
    {
        /// <summary>
        /// Gets the styles of a mesh: its mesh color becomes the default style (the reverse of what
        /// InternalToGeometries does with the first default style). A mesh color applies to every polygon,
        /// so no polygon style sets and no polygon to style mapping are added.
        /// </summary>
        /// <param name="mesh">The mesh</param>
        /// <param name="styles">Receives the styles of the mesh</param>
        /// <param name="polygonStyleSets">Receives the polygon style sets of the mesh</param>
        /// <param name="polygonStyleIndex">Receives the polygon index to style set index mapping</param>
        internal static void GetStylesAndIndexMapping(Mesh mesh, List<StyleInfo> styles, FDXIdSetSet polygonStyleSets, MapField<ulong, ulong> polygonStyleIndex)
        {
            var meshColor = mesh?.MeshColor;
            if (meshColor == null)
            {
                return;
            }

            styles.Add(new StyleInfo
            {
                UsedFor = ColorSourceType.Default,
                DiffuseColor = new Autodesk.GeometryUtilities.SDK.Color
                {
                    Red = meshColor.Red,
                    Green = meshColor.Green,
                    Blue = meshColor.Blue,
                    Alpha = meshColor.Alpha,
                }
            });
        }
    }
}
