/*
 * Converts reference-name-only parameters between JSON and ReferenceNameOnlyParameter objects.
 * Create reads referencedEntityName and schemaName from the String block of the component's first
 * property, then lets SchemaUtil populate the object from that schema. ToJObject writes each
 * parameter back under a key derived from its schema id. GetSchemaIdFromReferenceNameOnlyParameter
 * reads only the schema name.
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
internal class ReferenceNameOnlyParameterConverter : Converter
{

    public ReferenceNameOnlyParameterConverter(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// The schema name also becomes SchemaId, which ToJObject later uses to derive the output key.
    /// The first property's own key is not used.
    /// </summary>
    public async Task<ReferenceNameOnlyParameter?> Create(JObject component)
    {
        var firstChild = component.Properties().FirstOrDefault()!;

        var referenceNameOnlyParameter = new ReferenceNameOnlyParameter();
        var referencedEntityName = firstChild.Value.SelectToken("String.referencedEntityName")!.Value<string>();
        var schemaName = firstChild.Value.SelectToken("String.schemaName")!.Value<string>();
        referenceNameOnlyParameter.SchemaName = schemaName;
        referenceNameOnlyParameter.ReferencedEntityName = referencedEntityName;
        referenceNameOnlyParameter.SchemaId = schemaName;
        await GetService<SchemaUtil>().PopulateParameterAsync(schemaName, referenceNameOnlyParameter);
        return referenceNameOnlyParameter;
    }

    public string? GetSchemaIdFromReferenceNameOnlyParameter(JObject component)
    {
        var firstChild = component.Properties().FirstOrDefault()!;
        return firstChild.Value.SelectToken("String.schemaName")!.Value<string?>();
    }

    public JObject ToJObject(List<ReferenceNameOnlyParameter> parameters)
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
            // "ns:foo.bar-1.0.0" gives "foo.bar", and a schema id with no ':' throws
            // IndexOutOfRangeException.
            var parameterDataId = parameter.SchemaId.Split(':')[1].Split('-')[0];
            // JObject.Add throws if two parameters derive the same key.
            jObjectRoot.Add(parameterDataId, new JObject
            {
                {
                    "String", new JObject()
                    {
                        { "referencedEntityName", parameter.ReferencedEntityName },
                        { "schemaName", parameter.SchemaName }
                    }
                }
            });
        }

        return jObjectRoot;
    }
}
