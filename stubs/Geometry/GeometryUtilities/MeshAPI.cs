// Stands in for Autodesk.GeometryUtilities.MeshAPI, the in-memory mesh types of Autodesk's geometry libraries.
// The SDK only creates meshes, colours them and asks for their styles, so a Mesh here holds its colour; the GUSDK
// stand-in writes it as a placeholder OBJ (GeometriesToInternal) and reads it back (InternalToGeometries).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using FDX.Proto;
using Google.Protobuf.Collections;
using Autodesk.GeometryUtilities.SDK;

namespace Autodesk.GeometryUtilities.MeshAPI
{
    public class Color
    {
        public Color(int red, int green, int blue, int alpha)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        public int Red { get; }
        public int Green { get; }
        public int Blue { get; }
        public int Alpha { get; }
    }

    public class Mesh
    {
        public Color MeshColor { get; set; }

        internal string ToObj(string name)
        {
            var obj = new StringBuilder();
            obj.AppendLine("# mesh written by the GeometryUtilities stand-in");
            obj.AppendLine("o " + name);
            if (MeshColor != null)
            {
                obj.AppendLine(string.Format(CultureInfo.InvariantCulture, "# color {0} {1} {2} {3}", MeshColor.Red, MeshColor.Green, MeshColor.Blue, MeshColor.Alpha));
            }
            return obj.ToString();
        }

        internal void ReadObj(string obj)
        {
            foreach (var line in obj.Split('\n'))
            {
                var parts = line.Trim().Split(' ');
                if (parts.Length == 6 && parts[0] == "#" && parts[1] == "color")
                {
                    MeshColor = new Color(int.Parse(parts[2], CultureInfo.InvariantCulture), int.Parse(parts[3], CultureInfo.InvariantCulture),
                        int.Parse(parts[4], CultureInfo.InvariantCulture), int.Parse(parts[5], CultureInfo.InvariantCulture));
                }
            }
        }
    }

    public static class MeshUtils
    {
        /// <summary>
        /// Collects the styles of a mesh: one style per colour, one id set per style, and the polygon-to-id-set map
        /// (empty here: a stand-in mesh has one colour for all its polygons).
        /// </summary>
        public static void GetStylesAndIndexMapping(Mesh mesh, List<StyleInfo> styles, IdSetSet polygonStyleSets, MapField<ulong, ulong> polygonStyleIndex)
        {
            if (mesh?.MeshColor == null)
            {
                return;
            }
            var color = mesh.MeshColor;
            var styleId = Client.StyleId(color.Red, color.Green, color.Blue, color.Alpha);
            styles.Add(new StyleInfo
            {
                UsedFor = ColorSourceType.Default,
                DiffuseColor = new SDK.Color { Red = color.Red, Green = color.Green, Blue = color.Blue, Alpha = color.Alpha },
                RenderStyleId = styleId,
            });
            var idSet = new IdSet();
            idSet.Id.Add(styleId);
            polygonStyleSets.Idsets.Add(idSet);
        }
    }
}
