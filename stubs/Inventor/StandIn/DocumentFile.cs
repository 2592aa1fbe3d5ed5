// Stands in for Inventor's part (.ipt) and assembly (.iam) files (part of the Inventor stand-in): a document is
// opened from, and saved to, a small JSON description. Every field is optional; lengths are in centimetres.
//
// {
//   "type": "assembly",                  "part" | "assembly"; default: by extension (.iam = assembly)
//   "name": "Bracket",                   display name of a document written inline (below); files use their name
//   "units": "mm",                       document length unit: cm (default), mm, m, in, ft
//   "properties": { "Design Tracking Properties": { "Part Number": "B-100", "Description": "..." },
//                   "Inventor User Defined Properties": { "Revit Category": -2000151 } },
//   "parameters": { "Width": "20 mm" },                      user parameters: name -> expression
//   "attributeSets": { "exchange_1": { "ExchangeID": "..." } },
//   "modelStates": ["[Primary]", "Light"], "activeModelState": "[Primary]",
//   "designViews": ["[Primary]", "Default"], "activeDesignView": "Default",
//   "groundPlane": { "front": [0, 0, -1], "up": [0, 1, 0] },
//   "features": ["Extrusion1"], "bodies": ["Solid1"],          a part's own features and solid bodies
//   "importedComponents": ["parts/bolt.stp"],                 a part's reference components (STEP files)
//   "sketches": [ { "name": "Sketch1", "plane": 3, "visible": true, "consumed": false,
//                   "lines": [[x1, y1, x2, y2]], "circles": [[cx, cy, r]],
//                   "arcs": [[cx, cy, startX, startY, endX, endY]],         counter-clockwise
//                   "ellipses": [[cx, cy, axisX, axisY, majorRadius, minorRadius]], "points": [[x, y]] } ],
//                                        plane: 1 = YZ, 2 = XZ, 3 = XY (or the plane's name)
//   "occurrences": [ { "name": "Bolt:1",
//                      "file": "Bolt.ipt",            a description file (relative to this one) or a .stp file,
//                      "document": { ... },           or the placed document written inline
//                      "transform": [16 numbers, row by row, translation in column 4],
//                      "visible": true, "suppressed": false, "grounded": false, "transparent": false,
//                      "attributeSets": { ... }, "properties": { "Name": "value" },   occurrence iProperties
//                      "dataExchange": { "urn": "...", "exchange": "<file urn>", "version": 1 } } ]
// }
//
// An occurrence whose file is missing stays in the document as an unresolved reference.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Inventor.StandIn
{
    internal static class DocumentFile
    {
        /// <summary>What an export leaves out (ATFX translator options); null when saving.</summary>
        internal class ExportFilter
        {
            internal bool InvisibleInstances;
            internal bool InvisibleSketches;
        }

        internal static JObject Parse(string path)
        {
            // Any type string other than "assembly", even "drawing", gives a part document here,
            // although Inventor also has drawing and presentation document types.
            using (var reader = new JsonTextReader(File.OpenText(path)) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        internal static DocumentTypeEnum TypeOf(string path, JObject json)
        {
            string type = (string)json["type"];
            if (type != null)
            {
                return type.Equals("assembly", StringComparison.OrdinalIgnoreCase) ? DocumentTypeEnum.kAssemblyDocumentObject : DocumentTypeEnum.kPartDocumentObject;
            }
            return ComponentOccurrencesObject.TypeFromPath(path);
        }

        internal static void Read(InventorDocument document, JObject json, string baseDir)
        {
            ComponentDefinitionObject definition = document.Definition;
            if (json["units"] != null)
            {
                document.UnitsOfMeasure.LengthUnits = UnitsOfMeasureObject.Parse((string)json["units"]);
            }
            if (json["internalName"] != null)
            {
                document.InternalName = (string)json["internalName"];
            }
            foreach (JProperty set in Objects(json["properties"]))
            {
                PropertySetObject target = document.PropertySetList.TryFind(set.Name) ?? throw ComError.InvalidArgument($"Unknown property set '{set.Name}'.");
                ReadProperties(target, set.Value);
            }
            foreach (JProperty parameter in Objects(json["parameters"]))
            {
                definition.Parameters.UserParameterList.Items.Add(new UserParameterObject(parameter.Name, (string)parameter.Value));
            }
            ReadAttributeSets(document.AttributeSetList, json["attributeSets"]);
            ((ModelStatesObject)definition.ModelStates).Set(Strings(json["modelStates"], "[Primary]"), (string)json["activeModelState"]);
            string[] defaultViews = document is AssemblyDocumentObject ? new[] { "[Primary]", "Default" } : new[] { "Default" };
            ((RepresentationsManagerObject)definition.RepresentationsManager).Views.Set(Strings(json["designViews"], defaultViews), (string)json["activeDesignView"] ?? "Default");
            if (json["groundPlane"] is JObject groundPlane)
            {
                var settings = (GroundPlaneSettingsObject)document.DisplaySettings.GroundPlaneSettings;
                settings.Front = Vector(groundPlane["front"]) ?? settings.Front;
                settings.Up = Vector(groundPlane["up"]) ?? settings.Up;
            }
            if (definition is PartComponentDefinitionObject part)
            {
                part.FeatureList.Items.AddRange(Strings(json["features"]).Select(name => new PartFeatureObject(name)));
                part.BodyList.Items.AddRange(Strings(json["bodies"]));
                foreach (string file in Strings(json["importedComponents"]))
                {
                    definition.ImportedComponents.Add(definition.ImportedComponents.CreateDefinition(Resolve(baseDir, file)));
                }
            }
            foreach (JObject sketch in Arrays(json["sketches"]).OfType<JObject>())
            {
                ReadSketch(definition, sketch);
            }
            foreach (JObject occurrence in Arrays(json["occurrences"]).OfType<JObject>())
            {
                ReadOccurrence(definition, occurrence, baseDir);
            }
        }

        private static void ReadSketch(ComponentDefinitionObject definition, JObject json)
        {
            JToken plane = json["plane"] ?? 3;
            var workPlane = (WorkPlaneObject)definition.WorkPlanes[plane.Type == JTokenType.Integer ? (object)(int)plane : (string)plane];
            string name = (string)json["name"] ?? "Sketch" + (definition.SketchList.Count + 1);
            PlanarSketchObject sketch = definition.SketchList.Create(name, workPlane);
            sketch.Visible = (bool?)json["visible"] ?? true;
            sketch.Consumed = (bool?)json["consumed"] ?? false;
            foreach (double[] v in Numbers(json["lines"], 4))
            {
                sketch.SketchLines.AddByTwoPoints(new Point2dObject(v[0], v[1]), new Point2dObject(v[2], v[3]));
            }
            foreach (double[] v in Numbers(json["circles"], 3))
            {
                sketch.SketchCircles.AddByCenterRadius(new Point2dObject(v[0], v[1]), v[2]);
            }
            foreach (double[] v in Numbers(json["arcs"], 6))
            {
                sketch.SketchArcs.AddByCenterStartEndPoint(new Point2dObject(v[0], v[1]), new Point2dObject(v[2], v[3]), new Point2dObject(v[4], v[5]));
            }
            foreach (double[] v in Numbers(json["ellipses"], 6))
            {
                var axis = (UnitVector2dObject)new TransientGeometryObject().CreateUnitVector2d(v[2], v[3]);
                sketch.SketchEllipses.Add(new Point2dObject(v[0], v[1]), axis, v[4], v[5]);
            }
            foreach (double[] v in Numbers(json["points"], 2))
            {
                sketch.SketchPoints.Add(new Point2dObject(v[0], v[1]));
            }
        }

        private static void ReadOccurrence(ComponentDefinitionObject definition, JObject json, string baseDir)
        {
            InventorApplication app = definition.Owner.App;
            string path = json["file"] == null ? null : Resolve(baseDir, (string)json["file"]);
            InventorDocument document = null;
            if (json["document"] is JObject inline)
            {
                document = app.Documents.Create(TypeOf(path ?? string.Empty, inline), (string)inline["name"]);
                Read(document, inline, baseDir);
                document.Dirty = false;
            }
            else if (path != null && File.Exists(path))
            {
                document = app.Documents.Open(path);
            }
            var matrix = new MatrixObject();
            if (json["transform"] is JArray transform && transform.Count == 16)
            {
                matrix.Cells = transform.Select(value => (double)value).ToArray();
            }
            ComponentOccurrenceObject occurrence = definition.OccurrenceList.Place(document, path, matrix, (string)json["name"]);
            occurrence.Visible = (bool?)json["visible"] ?? true;
            occurrence.Suppressed = (bool?)json["suppressed"] ?? false;
            occurrence.Grounded = (bool?)json["grounded"] ?? false;
            occurrence.Transparent = (bool?)json["transparent"] ?? false;
            ReadAttributeSets((AttributeSetsObject)occurrence.AttributeSets, json["attributeSets"]);
            if (json["properties"] is JObject properties)
            {
                occurrence.OccurrencePropertySetsEnabled = true;
                ReadProperties((PropertySetObject)occurrence.OccurrencePropertySets[1], properties);
            }
            if (json["dataExchange"] is JObject exchange && document != null)
            {
                var link = new ImportedDataExchangeComponentObject(new ImportedDataExchangeComponentDefinitionObject((string)exchange["urn"], (string)exchange["exchange"]), document.Definition)
                {
                    Version = (int?)exchange["version"] ?? 1
                };
                occurrence.DataExchange = link;
                definition.ImportedList.Items.Add(link);
            }
        }

        private static void ReadProperties(PropertySetObject set, JToken json)
        {
            foreach (JProperty property in Objects(json))
            {
                set.Set(property.Name, ValueOf(property.Value));
            }
        }

        private static void ReadAttributeSets(AttributeSetsObject sets, JToken json)
        {
            foreach (JProperty set in Objects(json))
            {
                AttributeSet target = sets.Add(set.Name);
                foreach (JProperty attribute in Objects(set.Value))
                {
                    target.Add(attribute.Name, ValueTypeEnum.kStringType, ValueOf(attribute.Value));
                }
            }
        }

        /// <summary>The description of <paramref name="document"/>; an export inlines every placed document.</summary>
        internal static JObject Write(InventorDocument document, string baseDir, ExportFilter export = null)
        {
            ComponentDefinitionObject definition = document.Definition;
            var json = new JObject
            {
                ["type"] = document is AssemblyDocumentObject ? "assembly" : "part",
                ["name"] = document.DisplayName,
                ["units"] = UnitsOfMeasureObject.Name(document.UnitsOfMeasure.LengthUnits),
                ["internalName"] = document.InternalName,
                ["properties"] = new JObject(document.PropertySetList.Items.Select(set => new JProperty(set.Name, WriteProperties(set)))),
                ["parameters"] = new JObject(definition.Parameters.UserParameterList.Items.Select(p => new JProperty(p.Name, p.Expression))),
                ["attributeSets"] = WriteAttributeSets(document.AttributeSetList),
                ["modelStates"] = new JArray(((ModelStatesObject)definition.ModelStates).Items.Select(state => state.Name)),
                ["activeModelState"] = definition.ModelStates.ActiveModelState?.Name,
                ["designViews"] = new JArray(((RepresentationsManagerObject)definition.RepresentationsManager).Views.Items.Select(view => view.Name)),
                ["activeDesignView"] = definition.RepresentationsManager.ActiveDesignViewRepresentation?.Name
            };
            var settings = (GroundPlaneSettingsObject)document.DisplaySettings.GroundPlaneSettings;
            json["groundPlane"] = new JObject { ["front"] = new JArray(settings.Front.X, settings.Front.Y, settings.Front.Z), ["up"] = new JArray(settings.Up.X, settings.Up.Y, settings.Up.Z) };
            if (definition is PartComponentDefinitionObject part)
            {
                var imported = new HashSet<string>(definition.ImportedList.Items.Select(component => component.Name));
                json["features"] = new JArray(part.FeatureList.Items.Where(feature => !imported.Contains(feature.Name)).Select(feature => feature.Name));
                json["bodies"] = new JArray(part.BodyList.Items.Where(body => !imported.Contains(body)));
                json["importedComponents"] = new JArray(definition.ImportedList.Items.OfType<ImportedGenericComponentObject>()
                    .Select(component => Relative(baseDir, ((ImportedGenericComponentDefinitionObject)component.Definition).FileName)));
            }
            json["sketches"] = new JArray(definition.SketchList.Items.Where(sketch => export == null || export.InvisibleSketches || sketch.Visible).Select(WriteSketch));
            json["occurrences"] = new JArray(definition.OccurrenceList.Items
                .Where(occurrence => export == null || (!occurrence.Suppressed && (export.InvisibleInstances || occurrence.Visible)))
                .Select(occurrence => WriteOccurrence(occurrence, baseDir, export)));
            return json;
        }

        private static JObject WriteSketch(PlanarSketchObject sketch)
        {
            return new JObject
            {
                ["name"] = sketch.Name,
                ["plane"] = sketch.Plane.Name,
                ["visible"] = sketch.Visible,
                ["consumed"] = sketch.Consumed,
                ["lines"] = Rows(sketch.Lines.Items.Select(l => new[] { l.Start.X, l.Start.Y, l.End.X, l.End.Y })),
                ["circles"] = Rows(sketch.Circles.Items.Select(c => new[] { c.Center.X, c.Center.Y, c.Radius })),
                ["arcs"] = Rows(sketch.Arcs.Items.Select(a => new[] { a.Center.X, a.Center.Y, a.Start.X, a.Start.Y, a.End.X, a.End.Y })),
                ["ellipses"] = Rows(sketch.Ellipses.Items.Select(e => new[] { e.Center.X, e.Center.Y, e.Axis.X, e.Axis.Y, e.MajorRadius, e.MinorRadius })),
                ["points"] = Rows(sketch.Points.Items.Where(p => p.OwnedBy.Count == 0).Select(p => new[] { p.Position.X, p.Position.Y }))
            };
        }

        private static JObject WriteOccurrence(ComponentOccurrenceObject occurrence, string baseDir, ExportFilter export)
        {
            var json = new JObject { ["name"] = occurrence.Name };
            InventorDocument referenced = occurrence.Referenced;
            if (!string.IsNullOrEmpty(occurrence.ReferencePath))
            {
                json["file"] = Relative(baseDir, occurrence.ReferencePath);
            }
            if (referenced != null && (string.IsNullOrEmpty(referenced.FullFileName) || (export != null && !referenced.IsImportedFile)))
            {
                json["document"] = Write(referenced, baseDir, export);
            }
            json["transform"] = new JArray(occurrence.Matrix.Cells);
            json["visible"] = occurrence.Visible;
            json["suppressed"] = occurrence.Suppressed;
            json["grounded"] = occurrence.Grounded;
            json["transparent"] = occurrence.Transparent;
            json["attributeSets"] = WriteAttributeSets((AttributeSetsObject)occurrence.AttributeSets);
            if (occurrence.OccurrencePropertySetsEnabled)
            {
                json["properties"] = WriteProperties((PropertySetObject)occurrence.OccurrencePropertySets[1]);
            }
            if (occurrence.DataExchange != null)
            {
                var definition = (ImportedDataExchangeComponentDefinitionObject)occurrence.DataExchange.Definition;
                json["dataExchange"] = new JObject { ["urn"] = definition.Urn, ["exchange"] = definition.ExchangeFileUrn, ["version"] = occurrence.DataExchange.Version };
            }
            return json;
        }

        private static JObject WriteProperties(PropertySetObject set)
        {
            return new JObject(set.Items.Select(property => new JProperty(property.Name, Token(property.Value))));
        }

        private static JObject WriteAttributeSets(AttributeSetsObject sets)
        {
            return new JObject(sets.Items.Select(set => new JProperty(set.Name,
                new JObject(set.Items.Select(attribute => new JProperty(attribute.Name, Token(attribute.Value)))))));
        }

        /// <summary>A value as JSON; null as a JSON null.</summary>
        internal static JToken Token(object value)
        {
            return value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        private static object ValueOf(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Integer:
                    long value = (long)token;
                    return value >= int.MinValue && value <= int.MaxValue ? (object)(int)value : value;
                case JTokenType.Null:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }

        private static IEnumerable<JProperty> Objects(JToken token) => (token as JObject)?.Properties() ?? Enumerable.Empty<JProperty>();

        private static IEnumerable<JToken> Arrays(JToken token) => (token as JArray) ?? Enumerable.Empty<JToken>();

        private static IEnumerable<string> Strings(JToken token, params string[] fallback)
        {
            return token is JArray array ? array.Select(item => (string)item).ToArray() : fallback;
        }

        private static IEnumerable<double[]> Numbers(JToken token, int count)
        {
            foreach (JArray row in Arrays(token).OfType<JArray>())
            {
                if (row.Count != count)
                {
                    throw ComError.InvalidArgument($"Expected {count} numbers, got {row}.");
                }
                yield return row.Select(value => (double)value).ToArray();
            }
        }

        private static JArray Rows(IEnumerable<double[]> rows) => new JArray(rows.Select(row => new JArray(row)));

        private static VectorObject Vector(JToken token)
        {
            return token is JArray v && v.Count == 3 ? new VectorObject((double)v[0], (double)v[1], (double)v[2]).Unit() : null;
        }

        private static string Resolve(string baseDir, string file)
        {
            return Path.GetFullPath(Path.IsPathRooted(file) ? file : Path.Combine(baseDir ?? Directory.GetCurrentDirectory(), file));
        }

        private static string Relative(string baseDir, string path)
        {
            string prefix = Path.GetFullPath(baseDir ?? Directory.GetCurrentDirectory()).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? path.Substring(prefix.Length) : path;
        }
    }
}
