/*
 * Converts reference parameters between JSON and ReferenceParameter objects. Create takes the
 * component's first property: its key becomes Name, and String.schemaName becomes both SchemaName
 * and SchemaId. The id inside the component-reference block becomes Reference.Id, and then
 * SchemaUtil populates the rest from the schema. ToJObject writes the schema name and reference id
 * back under a key derived from the schema id, so Name is not written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Converters.Utils;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.ComponentConverters;

/// <summary>
/// Implementation of Converter for entity 
/// </summary>
internal class ReferenceParameterConverter : Converter
{
    public ReferenceParameterConverter(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    public async Task<ReferenceParameter?> Create(JObject component)
    {
        var firstChild = component.Properties().FirstOrDefault()!;
        var id = firstChild.Name;

        var referenceParameter = new ReferenceParameter();
        var schemaName = firstChild.Value.SelectToken("String.schemaName")!.Value<string>();
        // The bracketed segment is needed because that key contains '.', which SelectToken would
        // otherwise treat as a path separator.
        var componentId = firstChild.Value.SelectToken("['autodesk.data:reference.component-1.0.0'].reference.String.id")!.Value<string>();
        referenceParameter.Name = id;
        referenceParameter.SchemaName = schemaName;
        referenceParameter.Reference = new ReferenceComponent { Id = componentId };
        referenceParameter.SchemaId = schemaName;
        await GetService<SchemaUtil>().PopulateParameterAsync(schemaName,
            referenceParameter);
        return referenceParameter;
    }
    public string? GetSchemaIdFromReferenceParameter(JObject component)
    {
        var firstChild = component.Properties().FirstOrDefault()!;
        return firstChild.Value.SelectToken("String.schemaName")!.Value<string?>();
    }

    public JObject ToJObject(List<ReferenceParameter> parameters)
    {
        JObject jObjectRoot = new JObject();

        foreach (var parameter in parameters)
        {
            // Parameters without a SchemaId are logged and left out of the output.
            if (null == parameter.SchemaId)
            {
                Logging.logger?.Warning("Parameter SchemaId is null for parameter" + parameter.SchemaName);
                continue;
            }
            // The key is the text between the first ':' and the next '-'. For example,
            // "ns:foo.bar-2.0.0" gives "foo.bar", and a schema id with no ':' throws
            // IndexOutOfRangeException.
            var parameterDataId = parameter.SchemaId.Split(':')[1].Split('-')[0];
            // Duplicate derived keys make JObject.Add throw. The nested reference block mirrors
            // the path that Create reads with SelectToken.
            jObjectRoot.Add(parameterDataId, new JObject
            {
                {
                    "String", new JObject()
                    {
                        { "schemaName", parameter.SchemaName }
                    }
                },
                {
                    "autodesk.data:reference.component-1.0.0", new JObject
                    {
                        {
                            "reference", new JObject() {
                            {
                                "String", new JObject()
                                {
                                    { "id", parameter.Reference.Id },
                                }
                            } }
                        }
                    }
                }
            });
        }

        return jObjectRoot;
    }
}
