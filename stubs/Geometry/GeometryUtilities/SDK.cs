// Stands in for Autodesk.GeometryUtilities.SDK (GUSDK), Autodesk's native geometry translation library.
// The real library turns STEP/OBJ/mesh geometry into Autodesk's internal body format and back. This stand-in
// passes the files through: GeometriesToInternal wraps each source file (or an OBJ written from a Mesh) into
// OutputDirectory with a one-line header naming the source extension; InternalToGeometries unwraps such a file
// back into OutputDirectory with the original extension; GetStylesInfo reads the colours of a STEP file
// (COLOUR_RGB) or of an OBJ file's materials (Kd, d). Only the members the SDK calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using FDX.Proto;
using Google.Protobuf.Collections;
using GeometryStandIn;
using Autodesk.GeometryUtilities.MeshAPI;

namespace Autodesk.GeometryUtilities.SDK
{
    public enum LogTarget
    {
        FILE,
        File = FILE,
        LoggerTarget_Both,
    }

    public enum LogLevel
    {
        None,
        TRACE,
    }

    /// <summary>What a style colours: the whole object, a material, or the library's default choice.</summary>
    public enum ColorSourceType
    {
        Default,
        COLOR_SOURCE_OBJECT,
        Material,
    }

    /// <summary>Kind of a body found in a translated file.</summary>
    public enum BodyType
    {
        Solid,
        Mesh,
    }

    public class Color
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
        public int Alpha { get; set; }
    }

    public class StyleInfo
    {
        public ColorSourceType UsedFor { get; set; }
        public Color DiffuseColor { get; set; }
        public float Transparency { get; set; }
        public string RenderStyleId { get; set; }
    }

    /// <summary>A body of a translated file.</summary>
    public class BodyInfo
    {
        public BodyType Type { get; set; }
        public SubEntitySyles SubEntStyles { get; set; }
        public MapField<ulong, ulong> PolygonStyleIndex { get; set; }
        public IdSetSet PolygonStySetSet { get; set; }
    }

    /// <summary>One geometry to translate: a file (Path) or an in-memory Mesh (Geometry); the result is OutputPath.</summary>
    public class AssetInfo
    {
        public string Id { get; set; }
        public string Path { get; set; }
        public string OutputPath { get; set; }
        public object Geometry { get; set; }
        public List<StyleInfo> Styles { get; set; }
        public SubEntitySyles SubEntStyles { get; set; }
        public MapField<ulong, ulong> PolygonStyleIndex { get; set; }
        public IdSetSet PolygonStySetSet { get; set; }
        public string DisplayAngleUnits { get; set; }
        public string DisplayLengthUnits { get; set; }
        public string LengthUnits { get; set; }
        public List<BodyInfo> BodyInfoList { get; set; }
        public List<BodyInfo> BodyInfoListFromTarget { get; set; }
    }

    public interface IContext
    {
        string OutputDirectory { get; set; }
        string LogFile { get; set; }
        LogTarget LogTarget { get; set; }
        LogLevel LogLevel { get; set; }
        bool RunInParallel { get; set; }
        bool STEPFlattenAssembly { get; set; }
        /// <summary>
        /// STEPTolerance, STEPFlattenAssembly, DisableATFMultithread, RunInParallel and AuthToken
        /// are stored but never read in this stub; assets are copied unchanged, one after another.
        /// </summary>
        double STEPTolerance { get; set; }
        bool DisableATFMultithread { get; set; }
        string AuthToken { get; set; }
    }

    internal class Context : IContext
    {
        public string OutputDirectory { get; set; }
        public string LogFile { get; set; }
        public LogTarget LogTarget { get; set; }
        public LogLevel LogLevel { get; set; }
        public bool RunInParallel { get; set; }
        public bool STEPFlattenAssembly { get; set; }
        public double STEPTolerance { get; set; }
        public bool DisableATFMultithread { get; set; }
        public string AuthToken { get; set; }
    }

    public class Client
    {
        /// <summary>First line of an internal file written by GeometriesToInternal; the source extension follows it.</summary>
        private const string Header = "FDX-INTERNAL-GEOMETRY ";

        private static readonly byte[] HeaderBytes = Encoding.UTF8.GetBytes(Header);

        private static readonly string[] MeshExtensions = { ".obj", ".stl", ".fbx", ".gltf", ".glb", ".ttmesh" };

        private volatile bool cancelled;

        public IContext Context { get; } = new Context();

        /// <summary>Stops a running translation after the asset being translated.</summary>
        public void CancelTranslation()
        {
            cancelled = true;
        }

        /// <summary>The distinct colours used in a geometry file, one style each.</summary>
        public List<StyleInfo> GetStylesInfo(string filePath)
        {
            var styles = new List<StyleInfo>();
            if (!File.Exists(filePath))
            {
                Log($"style source '{filePath}' not found");
                return styles;
            }

            var text = File.ReadAllText(filePath);
            if (text.StartsWith("ISO-10303-21", StringComparison.Ordinal))
            {
                var number = @"([-+0-9.Ee]+)";
                foreach (Match colour in Regex.Matches(text, @"COLOUR_RGB\s*\(\s*'[^']*'\s*,\s*" + number + @"\s*,\s*" + number + @"\s*,\s*" + number + @"\s*\)"))
                {
                    AddStyle(styles, Channel(colour.Groups[1].Value), Channel(colour.Groups[2].Value), Channel(colour.Groups[3].Value), 0f);
                }
            }
            else
            {
                // OBJ: the colours are in the material libraries it names (mtllib), or in the file itself when it is one.
                var sources = new List<string> { text };
                foreach (Match library in Regex.Matches(text, @"^\s*mtllib\s+(.+?)\s*$", RegexOptions.Multiline))
                {
                    var libraryPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filePath) ?? "", library.Groups[1].Value);
                    if (File.Exists(libraryPath))
                    {
                        sources.Add(File.ReadAllText(libraryPath));
                    }
                }
                foreach (var source in sources)
                {
                    foreach (var material in Regex.Split(source, @"^\s*newmtl\b.*$", RegexOptions.Multiline).Skip(1))
                    {
                        var kd = Regex.Match(material, @"^\s*Kd\s+(\S+)\s+(\S+)\s+(\S+)", RegexOptions.Multiline);
                        if (!kd.Success)
                        {
                            continue;
                        }
                        var d = Regex.Match(material, @"^\s*d\s+(\S+)", RegexOptions.Multiline);
                        float transparency = d.Success ? 1f - float.Parse(d.Groups[1].Value, CultureInfo.InvariantCulture) : 0f;
                        AddStyle(styles, Channel(kd.Groups[1].Value), Channel(kd.Groups[2].Value), Channel(kd.Groups[3].Value), transparency);
                    }
                }
            }
            return styles;
        }

        private static int Channel(string value) =>
            (int)Math.Round(Math.Max(0, Math.Min(1, double.Parse(value, CultureInfo.InvariantCulture))) * 255);

        private static void AddStyle(List<StyleInfo> styles, int red, int green, int blue, float transparency)
        {
            var style = new StyleInfo
            {
                UsedFor = ColorSourceType.COLOR_SOURCE_OBJECT,
                DiffuseColor = new Color { Red = red, Green = green, Blue = blue, Alpha = 255 },
                Transparency = transparency,
                RenderStyleId = StyleId(red, green, blue, 255),
            };
            if (!styles.Any(s => s.RenderStyleId == style.RenderStyleId && s.Transparency == transparency))
            {
                styles.Add(style);
            }
        }

        /// <summary>The same colour always gives the same style id.</summary>
        internal static string StyleId(int red, int green, int blue, int alpha)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes($"{red}-{green}-{blue}-{alpha}"))).ToString();
            }
        }

        /// <summary>Writes each asset's geometry into the output directory in the internal form and sets OutputPath.</summary>
        public IEnumerable<AssetInfo> GeometriesToInternal(IEnumerable<AssetInfo> assetInfos)
        {
            return TranslateEach(assetInfos, assetInfo =>
            {
                byte[] source;
                string extension;
                if (assetInfo.Geometry is Mesh mesh)
                {
                    source = Encoding.UTF8.GetBytes(mesh.ToObj(assetInfo.Id));
                    extension = ".obj";
                }
                else if (!string.IsNullOrEmpty(assetInfo.Path) && File.Exists(assetInfo.Path))
                {
                    source = File.ReadAllBytes(assetInfo.Path);
                    extension = System.IO.Path.GetExtension(assetInfo.Path);
                }
                else
                {
                    Log($"asset {assetInfo.Id}: source '{assetInfo.Path}' not found");
                    return false;
                }

                var header = Encoding.UTF8.GetBytes(Header + extension + "\n");
                assetInfo.OutputPath = UniqueOutputPath(assetInfo.Id, ".fdxgeom");
                using (var output = File.Create(assetInfo.OutputPath))
                {
                    output.Write(header, 0, header.Length);
                    output.Write(source, 0, source.Length);
                }

                bool isMesh = MeshExtensions.Contains(extension.ToLowerInvariant());
                assetInfo.BodyInfoList = new List<BodyInfo> { new BodyInfo
                {
                    Type = isMesh ? BodyType.Mesh : BodyType.Solid,
                    SubEntStyles = assetInfo.SubEntStyles,
                    PolygonStyleIndex = assetInfo.PolygonStyleIndex,
                    PolygonStySetSet = assetInfo.PolygonStySetSet,
                } };
                Log($"asset {assetInfo.Id}: {extension} -> {assetInfo.OutputPath}");
                return true;
            });
        }

        /// <summary>Writes each asset's internal file back into the output directory in its original format and sets OutputPath.</summary>
        public IEnumerable<AssetInfo> InternalToGeometries(IEnumerable<AssetInfo> assetInfos)
        {
            return TranslateEach(assetInfos, assetInfo =>
            {
                if (string.IsNullOrEmpty(assetInfo.Path) || !File.Exists(assetInfo.Path))
                {
                    Log($"asset {assetInfo.Id}: internal file '{assetInfo.Path}' not found");
                    return false;
                }

                var content = File.ReadAllBytes(assetInfo.Path);
                var extension = System.IO.Path.GetExtension(assetInfo.Path);
                int start = 0;
                if (content.Length > HeaderBytes.Length && content.Take(HeaderBytes.Length).SequenceEqual(HeaderBytes))
                {
                    int end = Array.IndexOf(content, (byte)'\n', HeaderBytes.Length);
                    if (end > 0)
                    {
                        extension = Encoding.UTF8.GetString(content, HeaderBytes.Length, end - HeaderBytes.Length);
                        start = end + 1;
                    }
                }

                if (assetInfo.Geometry is Mesh mesh)
                {
                    mesh.ReadObj(Encoding.UTF8.GetString(content, start, content.Length - start));
                }
                else
                {
                    assetInfo.OutputPath = UniqueOutputPath(assetInfo.Id, extension);
                    using (var output = File.Create(assetInfo.OutputPath))
                    {
                        output.Write(content, start, content.Length - start);
                    }
                }
                Log($"asset {assetInfo.Id}: internal -> {(assetInfo.Geometry is Mesh ? "mesh" : assetInfo.OutputPath)}");
                return true;
            });
        }

        /// <summary>
        /// Translates the assets one by one with <paramref name="translate"/> (false: the asset was skipped) until
        /// <see cref="CancelTranslation"/> is called; returns the translated assets.
        /// </summary>
        private List<AssetInfo> TranslateEach(IEnumerable<AssetInfo> assetInfos, Func<AssetInfo, bool> translate)
        {
            cancelled = false;
            var translated = new List<AssetInfo>();
            foreach (var assetInfo in assetInfos)
            {
                if (cancelled)
                {
                    Log("translation cancelled");
                    break;
                }
                if (translate(assetInfo))
                {
                    translated.Add(assetInfo);
                }
            }
            return translated;
        }

        private string UniqueOutputPath(string id, string extension)
        {
            var directory = Context.OutputDirectory ?? System.IO.Path.GetTempPath();
            Directory.CreateDirectory(directory);
            var path = System.IO.Path.Combine(directory, id + extension);
            for (int i = 1; File.Exists(path); i++)
            {
                path = System.IO.Path.Combine(directory, $"{id}_{i}{extension}");
            }
            return path;
        }

        private void Log(string message)
        {
            if (Context.LogLevel == LogLevel.None)
            {
                return;
            }
            StandInLog.Write(Context.LogFile, Context.LogTarget == LogTarget.LoggerTarget_Both, "GUSDK", message);
        }
    }
}
