/*
 * Reads the source schema namespace from a space response's insert changeset, accepting four
 * alternative source component keys from two naming families. It works in two passes: the first
 * picks which component object to read, using a fixed key priority, and the second picks which
 * field holds the namespace. A response with no insert map, or with none of the recognised keys,
 * yields an empty Source. A recognised key with no source string throws.
 */
using System;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    /// <summary>
    /// Unlike the other converters, it takes no service provider and is used through its static
    /// method.
    /// </summary>
    internal class SourceConverter
    {
        public static Source Create(SpaceResponse spaceResponse)
        {
            var source = new Source();
            var insertChangeset = spaceResponse.Components?.Data?.Insert;

            if (insertChangeset != null)
            {
                if (insertChangeset.ContainsKey("autodesk.data:exchange.source.default-1.0.0") || insertChangeset.ContainsKey("autodesk.fdx:source.base-1.0.0") || insertChangeset.ContainsKey("autodesk.fdx:source.acc-1.0.0") || insertChangeset.ContainsKey("autodesk.data:exchange.source.acc-1.0.0"))
                {
                    JObject sourceObject = null;

                    // When several keys are present, the priority is exchange default, then fdx
                    // base, then fdx acc, then exchange acc; only the first match is read.
                    if (insertChangeset.ContainsKey("autodesk.data:exchange.source.default-1.0.0"))
                    {
                        sourceObject = (JObject)insertChangeset["autodesk.data:exchange.source.default-1.0.0"];
                    }
                    else if (insertChangeset.ContainsKey("autodesk.fdx:source.base-1.0.0"))
                    {
                        sourceObject = (JObject)insertChangeset["autodesk.fdx:source.base-1.0.0"];
                    }
                    else if (insertChangeset.ContainsKey("autodesk.fdx:source.acc-1.0.0"))
                    {
                        sourceObject = (JObject)insertChangeset["autodesk.fdx:source.acc-1.0.0"];
                    }
                    else if (insertChangeset.ContainsKey("autodesk.data:exchange.source.acc-1.0.0"))
                    {
                        sourceObject = (JObject)insertChangeset["autodesk.data:exchange.source.acc-1.0.0"];
                    }

                    // The source string may sit directly under source.String or be nested under
                    // the exchange file component's file.String; the direct form wins when both
                    // exist.
                    JToken sourceFileObject = sourceObject["source"]?["String"] ?? sourceObject["source"]?["autodesk.data:exchange.file-1.0.0"]?["file"]?["String"];
                    if (sourceFileObject != null)
                    {
                        // The field name depends on the key family: id for both exchange keys,
                        // schemaNamespaceId for fdx base, and schemaNamespace for fdx acc.
                        if (insertChangeset.ContainsKey("autodesk.data:exchange.source.default-1.0.0") || insertChangeset.ContainsKey("autodesk.data:exchange.source.acc-1.0.0"))
                        {
                            source.SchemaNamespace = (string)sourceFileObject["id"];
                        }
                        else if (insertChangeset.ContainsKey("autodesk.fdx:source.base-1.0.0"))
                        {
                            source.SchemaNamespace = (string)sourceFileObject["schemaNamespaceId"];
                        }
                        else if (insertChangeset.ContainsKey("autodesk.fdx:source.acc-1.0.0"))
                        {
                            source.SchemaNamespace = (string) sourceFileObject["schemaNamespace"];
                        }
                    }
                    else
                    {
                        throw new ArgumentException("Missing required fields on create exchange response component data source is not present");
                    }
                }
            }

            return source;
        }
    }
}
