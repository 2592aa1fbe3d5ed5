/*
 * Turns a component's "geometry" JSON into a GeometryComponent and back. Each case is keyed on the
 * first property name under "geometry", which is a schema id. Create picks a GeometryType and
 * GeometryFormat from that id. For "geometryData" entries whose inner first key marks the
 * changeset binary format, it needs an initialized ExchangeContext and a BinaryReference; it
 * fetches the referenced byte range from a downloaded file, decodes it and strips a curveset
 * wrapper before storing it. ToJObject writes the inverse shape, and both directions end in
 * Validate, which returns null unless the schema id, the string content and the wrapper's type
 * agree.
 */
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Geometry;
using Autodesk.DataExchange.Services;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    /// <summary>
    /// Converter Class to convert Component Data to Geometry Component object.
    /// </summary>
    internal class GeometryConverter : Converter
    {
        /// <summary>
        /// These collaborators are resolved once in the constructor, and only the large-primitive
        /// branch of Create uses them.
        /// </summary>
        private readonly DownloadGeometryHelper downloadGeometryHelper;
        private readonly ExchangeContext exchangeContext;
        private readonly IGeometryCacheHelper geometryCacheHelper;

        public GeometryConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            downloadGeometryHelper = GetService<DownloadGeometryHelper>();
            exchangeContext = GetService<ExchangeContext>();
            geometryCacheHelper = GetService<IGeometryCacheHelper>();
        }

        /// <summary>
        /// Creates a GeometryComponent from the provided component JSON and binary reference.
        /// </summary>
        /// <param name="component">The JSON object representing the geometry component data.</param>
        /// <param name="binaryReference">The binary reference for large geometry data processing.</param>
        /// <returns>A GeometryComponent if the geometry can be parsed; otherwise, null.</returns>
        public async Task<GeometryComponent> Create(JObject component, BinaryReference binaryReference)
        {
            // The component must hold a "geometry" object; its first property name is the schema
            // id and that property's value is the payload.
            JObject componentObject = (JObject)component["geometry"];
            var geometryId = componentObject.Properties().FirstOrDefault()?.Name;

            var geometryComponent = new GeometryComponent();

            // With no property under "geometry", an empty component with no Geometry is returned
            // without running Validate.
            if (string.IsNullOrEmpty(geometryId))
            {
                return geometryComponent;
            }

            // The payload is kept as text; in the large-primitive branch it is replaced by the
            // downloaded bytes.
            var componentStringPayload = componentObject.Properties().FirstOrDefault()?.Value?.ToString();
            geometryComponent.GeometryString = geometryId;

            switch (geometryId)
            {
                case "autodesk.design:geometry.brep-1.0.0":
                    geometryComponent.Geometry = SetGeometryComponentData(GeometryType.Brep, componentStringPayload, GeometryFormat.Brep);
                    break;
                // An incoming curveset is stored as a GeometryContainer, so GeometryString is
                // rewritten to the container id to match the stored type.
                case "autodesk.design:geometry.curveset-1.0.0":
                    geometryComponent.Geometry = SetGeometryComponentData(GeometryType.GeometryContainer, componentStringPayload, GeometryFormat.Unknown);
                    geometryComponent.GeometryString = "autodesk.design:geometry.geometrycontainer-1.0.0";
                    break;
                case "autodesk.design:geometry.point-1.0.0":
                    geometryComponent.Geometry = SetGeometryComponentData(GeometryType.Point3dList, componentStringPayload, GeometryFormat.Unknown);
                    break;
                case "autodesk.design:geometry.tritonmesh-1.0.0":
                    geometryComponent.Geometry = SetGeometryComponentData(GeometryType.TritonMesh, componentStringPayload, GeometryFormat.Triton);
                    break;
                case "autodesk.design:geometry.geometrycontainer-1.0.0":
                    geometryComponent.Geometry = SetGeometryComponentData(GeometryType.GeometryContainer, componentStringPayload, GeometryFormat.Unknown);
                    break;
                case "autodesk.design:geometry.geometryData-1.0.0":
                    {
                        // The format comes from the first key of the nested "geometry" object and,
                        // in the binary case, the type comes from its last key, so the order of
                        // those keys matters.
                        JToken contentObject = component.SelectToken($"geometry['autodesk.design:geometry.geometryData-1.0.0'].geometry");
                        var endpointFirstPropertyName = contentObject.Children<JProperty>().FirstOrDefault()?.Name;
                        // A first key of "autodesk.data:binaryFormat.Bimdex-1.0.0" gives
                        // CustomFormat and takes the else branch below;
                        // "autodesk.data:adskPlatformChangeset-1.0.0" gives BinaryFormat; anything
                        // else, or no key, gives Unknown.
                        var format = GetFormatFromSchemaId(endpointFirstPropertyName);
                        if (format == GeometryFormat.BinaryFormat)
                        {
                            var type = contentObject.Children<JProperty>().LastOrDefault()?.Name;
                            // Ensure ExchangeContext is initialized before accessing its properties
                            if (!exchangeContext.IsInitialized)
                            {
                                throw new InvalidOperationException("ExchangeContext is not properly initialized. Ensure SetDataExchangeIdentifier and SetWorkspaceGeometryPath are called before processing geometry.");
                            }

                            DataExchangeIdentifier dataExchangeIdentifier = exchangeContext.ExchangeIdentifier;
                            string workspaceGeometryPath = exchangeContext.WorkspaceGeometryPath;

                            // The reference supplies both the asset to download and the Start and
                            // End of the range read from the local file.
                            if (binaryReference == null)
                            {
                                throw new InvalidOperationException("BinaryReference is null while processing large primitive data.");
                            }

                            // Returns the local file path that the range read below takes its
                            // bytes from.
                            string downloadedFilePath = await downloadGeometryHelper
                                .DownloadAndCacheBinaryForBinaryAsset(dataExchangeIdentifier, binaryReference, workspaceGeometryPath)
                                .ConfigureAwait(false);

                            byte[] largePrimitiveData = await geometryCacheHelper
                                .FetchBinaryFromRangeAsync(binaryReference.Start, binaryReference.End, downloadedFilePath)
                                .ConfigureAwait(false);

                            // The fetched range is decoded as UTF-8 text, which
                            // RemoveGeometryWrapper then parses as JSON.
                            componentStringPayload = Encoding.UTF8.GetString(largePrimitiveData);

                            // Remove the extra wrapper layer for large primitives
                            componentStringPayload = RemoveGeometryWrapper(componentStringPayload);

                            // The inner type key read earlier picks the wrapper type while the
                            // format stays BinaryFormat; any other key throws instead of returning
                            // null.
                            switch (type)
                            {
                                case "autodesk.design:geometry.geometrycontainer-1.0.0":
                                    geometryComponent.Geometry = SetGeometryComponentData(GeometryType.GeometryContainer, componentStringPayload, format);
                                    break;
                                case "autodesk.design:geometry.curveset-1.0.0":
                                    geometryComponent.Geometry = SetGeometryComponentData(GeometryType.Curveset, componentStringPayload, format);
                                    break;
                                default:
                                    throw new ArgumentException($"Unsupported large primitives geometry type: {type}");
                            }
                        }
                        else
                        {
                            // CustomFormat and Unknown keep the inline payload in a
                            // CustomGeometryWrapper; Validate rejects the Unknown case, so Create
                            // returns null for it.
                            geometryComponent.Geometry = SetGeometryComponentData(GeometryType.CustomGeometry, componentStringPayload, format);
                        }

                        break;
                    }
            }

            // Validate re-reads the source JSON, so a stored payload that differs from it, or a
            // type the schema id does not allow, gives null rather than an exception.
            if (Validate(component, geometryComponent))
            {
                return geometryComponent;
            }

            return null;
        }

        /// <summary>
        /// Maps the first key inside a geometryData entry to a format; a null or unrecognized id
        /// gives Unknown.
        /// </summary>
        private GeometryFormat GetFormatFromSchemaId(string schemaId)
        {
            switch (schemaId)
            {
                case "autodesk.data:binaryFormat.Bimdex-1.0.0":
                    return GeometryFormat.CustomFormat;
                case "autodesk.data:adskPlatformChangeset-1.0.0":
                    return GeometryFormat.BinaryFormat;
                default:
                    break;
            }
            return GeometryFormat.Unknown;
        }

        /// <summary>
        /// Only CustomGeometry gets the CustomGeometryWrapper subtype with its properties set;
        /// every other type goes through the GeometryWrapper constructor with the same type, format
        /// and raw text.
        /// </summary>
        private GeometryWrapper SetGeometryComponentData(GeometryType type, string rawData, GeometryFormat format = GeometryFormat.Unknown) =>
            type == GeometryType.CustomGeometry ?
                new CustomGeometryWrapper()
                {
                    Type = type,
                    GeometryJson = rawData,
                    GeometryFormat = format
                } :
                new GeometryWrapper(type, format, rawData);

        // Removes the curveset wrapper layer of the geometry for large primitives
        private string RemoveGeometryWrapper(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString))
            {
                return jsonString;
            }

            try
            {
                JObject resultObject = JObject.Parse(jsonString);
                // For {"geometry":{"autodesk.design:geometry.curveset-1.0.0":{...}}} the inner
                // {...} text is returned. A "geometry" object without that key returns the input
                // unchanged. A missing "geometry" node or unparsable text fails inside the try and
                // becomes a FormatException.
                JToken geometryValue = resultObject["geometry"]["autodesk.design:geometry.curveset-1.0.0"];
                if (geometryValue != null)
                {
                    return geometryValue.ToString();
                }
                else
                {
                    return jsonString;
                }
            }
            catch (Exception)
            {
                throw new FormatException("RemoveGeometryWrapper: Invalid JSON for geometry data for large primitive.");
            }
        }

        /// <summary>
        /// Converts Remote Component Data to JObject to construct Geometry Component.
        /// </summary>
        /// <param name="component">Remote Geometry Component Data.</param>
        /// <returns>JSON object.</returns>
        public JObject ToJObject(GeometryComponent component)
        {
            // Builds the inverse of Create: one property under "geometry", named by the schema id
            // for the wrapper's type, holding the parsed GeometryJson.
            var geometryObject = new JObject();

            // Types not handled here leave geometryObject empty, which Validate rejects because
            // there is no schema id, so the method returns null.
            switch (component.Geometry.Type)
            {
                case GeometryType.Brep:
                    // JObject.Parse needs GeometryJson to be a JSON object; an array or other text
                    // throws.
                    geometryObject.Add("autodesk.design:geometry.brep-1.0.0", JObject.Parse(component.Geometry.GeometryJson));
                    break;
                case GeometryType.TritonMesh:
                    geometryObject.Add("autodesk.design:geometry.tritonmesh-1.0.0", JObject.Parse(component.Geometry.GeometryJson));
                    break;
                case GeometryType.Curveset:
                    geometryObject.Add("autodesk.design:geometry.curveset-1.0.0", JObject.Parse(component.Geometry.GeometryJson));
                    break;
                case GeometryType.Point3dList:
                    geometryObject.Add("autodesk.design:geometry.point-1.0.0", JObject.Parse(component.Geometry.GeometryJson));
                    break;
                case GeometryType.GeometryContainer:
                    // handle the geometry format binaryFormat case
                    if (component.Geometry.GeometryFormat == GeometryFormat.BinaryFormat)
                    {
                        // Writes only a skeleton, not the geometry bytes. The changeset key must
                        // come first and the geometry-container key last, because Create and
                        // Validate read the format from the first key and the type from the last.
                        var baseObject = new JObject()
                        {
                            {
                                "autodesk.data:adskPlatformChangeset-1.0.0",
                                new JObject()
                                {
                                    {
                                        "binaryFormat",
                                        new JObject()
                                    },
                                }
                            },
                            {
                                "autodesk.design:geometry.geometrycontainer-1.0.0",
                                new JObject()
                                {
                                    {
                                        "geometryTypeId",
                                        new JObject()
                                    }
                                }
                            },
                        };

                        var geometryObject2 = new JObject()
                        {
                            {
                                "geometry", baseObject
                            }
                        };

                        geometryObject.Add("autodesk.design:geometry.geometryData-1.0.0", geometryObject2);
                    }
                    else
                    {
                        // A non-binary container is written under its own schema id, the shape
                        // Create reads in its geometrycontainer case.
                        geometryObject.Add("autodesk.design:geometry.geometrycontainer-1.0.0", JObject.Parse(component.Geometry.GeometryJson));
                    }

                    break;
                case GeometryType.CustomGeometry:
                    // CustomGeometry's GeometryJson goes under the geometryData id as parsed, with
                    // no extra nesting added.
                    geometryObject.Add("autodesk.design:geometry.geometryData-1.0.0", JObject.Parse(component.Geometry.GeometryJson));
                    break;
            }

            var componentObject = new JObject()
            {
                {
                    "geometry", geometryObject
                }
            };

            // For every schema id except geometryData, Validate compares GeometryJson with the
            // string form of the value written here, so the two must match exactly for a JObject
            // to be returned.
            if (Validate(componentObject, component))
            {
                return componentObject;
            }

            return null;
        }

        /// <summary>
        /// Wraps raw geometry container JSON into the expected schema wrapper format
        /// if it is not already wrapped.
        /// </summary>
        /// <param name="geometryJson">The geometry JSON string.</param>
        /// <returns>The JSON string wrapped in the geometry container schema if needed.</returns>
        internal static string WrapGeometryContainerJson(string geometryJson)
        {
            // Null or empty input is returned unchanged without parsing.
            if (string.IsNullOrEmpty(geometryJson))
            {
                return geometryJson;
            }

            // Throws if the text is not a JSON object.
            JObject parsed = JObject.Parse(geometryJson);

            // If already wrapped, return as-is
            if (parsed["geometry"] is JObject geometryNode &&
                geometryNode["autodesk.design:geometry.geometrycontainer-1.0.0"] != null)
            {
                return geometryJson;
            }

            // Given {"a":1}, the result is
            // {"geometry":{"autodesk.design:geometry.geometrycontainer-1.0.0":{"a":1}}}, written
            // without indentation.
            JObject wrapped = new JObject
            {
                ["geometry"] = new JObject
                {
                    ["autodesk.design:geometry.geometrycontainer-1.0.0"] = parsed
                }
            };

            return wrapped.ToString(Newtonsoft.Json.Formatting.None);
        }

        // Validate Geometry Component.
        private bool Validate(JObject componentObject, GeometryComponent component)
        {
            // The first property name of the "geometry" object is the schema id, and a missing one
            // makes the component invalid.
            componentObject = (JObject)componentObject["geometry"];

            var schemaVersion = componentObject.Properties().FirstOrDefault()?.Name;
            if (schemaVersion != null)
            {
                // For every id except geometryData, the stored GeometryJson must equal the JSON
                // text of that property's value. geometryData is exempt because its stored payload
                // can be the downloaded large-primitive data rather than the inline JSON.
                if (!schemaVersion.Equals("autodesk.design:geometry.geometryData-1.0.0"))
                {
                    var jsonSchemaContent = componentObject.Properties().FirstOrDefault()?.Value?.ToString();
                    if (jsonSchemaContent != null && component.Geometry.GeometryJson != jsonSchemaContent)
                    {
                        return false;
                    }
                }

                switch (schemaVersion)
                {
                    case "autodesk.design:geometry.brep-1.0.0":
                        return component.Geometry.Type == GeometryType.Brep;
                    case "autodesk.design:geometry.curveset-1.0.0":
                        // Curveset accepts GeometryContainer because Create stores an incoming
                        // curveset that way, and accepts Curveset because ToJObject writes that
                        // type under this id.
                        return component.Geometry.Type == GeometryType.GeometryContainer || component.Geometry.Type == GeometryType.Curveset;
                    case "autodesk.design:geometry.point-1.0.0":
                        return component.Geometry.Type == GeometryType.Point3dList;
                    case "autodesk.design:geometry.tritonmesh-1.0.0":
                        return component.Geometry.Type == GeometryType.TritonMesh;
                    case "autodesk.design:geometry.geometrycontainer-1.0.0":
                        return component.Geometry.Type == GeometryType.GeometryContainer;
                    case "autodesk.design:geometry.geometryData-1.0.0":
                        {
                            // A CustomFormat entry only needs the CustomGeometry type; its inner
                            // structure is not checked.
                            if (component.Geometry.GeometryFormat == GeometryFormat.CustomFormat)
                            {
                                return component.Geometry.Type == GeometryType.CustomGeometry;
                            }

                            var contentObject = componentObject["autodesk.design:geometry.geometryData-1.0.0"]?["geometry"];
                            if (contentObject == null)
                            {
                                return false;
                            }

                            var endpointFirstPropertyName = contentObject.Children<JProperty>().FirstOrDefault()?.Name;
                            var format = GetFormatFromSchemaId(endpointFirstPropertyName);
                            // A binary entry must carry the same last-key type that Create's
                            // binary branch accepts; any other format under geometryData is
                            // rejected.
                            if (format == GeometryFormat.BinaryFormat)
                            {
                                var type = contentObject.Children<JProperty>().LastOrDefault()?.Name;
                                return type switch
                                {
                                    "autodesk.design:geometry.geometrycontainer-1.0.0" => component.Geometry.Type == GeometryType.GeometryContainer,
                                    "autodesk.design:geometry.curveset-1.0.0" => component.Geometry.Type == GeometryType.Curveset,
                                    _ => false
                                };
                            }
                            return false;
                        }
                    // Any other id passes, provided its string content matched above.
                    default:
                        return true;
                }
            }

            return false;
        }
    }
}
