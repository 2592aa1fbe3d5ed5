using Autodesk.GeometryPrimitives.Data;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    /// <summary>
    /// Maps each viewable id to a single insertion point.
    /// </summary>
    internal class ModelInsertionPointsConverter : Converter
    {
        public ModelInsertionPointsConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Converts JSON data to a dictionary of ModelInsertionPoints.
        /// </summary>
        /// <param name="insertionPointsObj">A JSON object representing a dictionary of model insertion points (viewableId to Point3d).</param>
        /// <returns>A Dictionary containing ModelInsertionPoints.</returns>
        public Dictionary<string, Point3d> Create(JObject insertionPointsObj)
        {
            Dictionary<string, Point3d> insertionPoints = [];

            // A null input yields an empty dictionary, not null.
            if (insertionPointsObj == null)
            {
                return insertionPoints;
            }

            foreach (var property in insertionPointsObj.Properties())
            {
                var key = property.Name;
                // Non-object values, and objects missing any level of the path, are skipped
                // silently.
                if (property.Value is JObject valueObject)
                {
                    try
                    {
                        // Navigate to the point data structure
                        // Path: value.map<autodesk.math:point3d-1.0.0>.insertionPoints.Float64.{x,y,z}
                        if (valueObject["map<autodesk.math:point3d-1.0.0>"] is not JObject mapObj)
                        {
                            continue;
                        }

                        if (mapObj["insertionPoints"] is not JObject insertionPointsNode)
                        {
                            continue;
                        }

                        if (insertionPointsNode["Float64"] is not JObject pointData)
                        {
                            continue;
                        }

                        // The X, Y and Z keys are uppercase, unlike the coordinate system vectors.
                        // A missing axis defaults to 0.0, so {"X":1.5} gives (1.5, 0, 0).
                        var x = pointData["X"]?.Value<double>() ?? 0.0;
                        var y = pointData["Y"]?.Value<double>() ?? 0.0;
                        var z = pointData["Z"]?.Value<double>() ?? 0.0;

                        insertionPoints[key] = new Point3d(x, y, z);
                    }
                    catch (Exception)
                    {
                        // Skip entries that cannot be parsed
                    }
                }
            }

            return insertionPoints;
        }

        /// <summary>
        /// Converts a dictionary of ModelInsertionPoints to a JSON object for export.
        /// </summary>
        /// <param name="insertionPoints">The insertion points dictionary to convert (viewableId to Point3d).</param>
        /// <returns>A JSON object representing the insertion points.</returns>
        public JObject ToJObject(Dictionary<string, Point3d> insertionPoints)
        {
            // Writes the exact path that Create reads, so keys and points round-trip. A null
            // dictionary gives an empty object.
            var result = new JObject();

            if (insertionPoints == null)
            {
                return result;
            }

            foreach (var kvp in insertionPoints)
            {
                var key = kvp.Key;
                var point = kvp.Value;

                // Create JSON structure with viewableId format
                var pointObject = new JObject
                {
                    ["map<autodesk.math:point3d-1.0.0>"] = new JObject
                    {
                        ["insertionPoints"] = new JObject
                        {
                            ["Float64"] = new JObject
                            {
                                ["X"] = point.X,
                                ["Y"] = point.Y,
                                ["Z"] = point.Z
                            }
                        }
                    }
                };

                result[key] = pointObject;
            }

            return result;
        }
    }
}
