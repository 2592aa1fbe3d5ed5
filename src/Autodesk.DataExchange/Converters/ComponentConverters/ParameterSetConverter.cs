/*
 * Converts parameter-set JSON to ParameterSet objects and back. Create reads a nested layout: set
 * id, then schema id, then an object holding a String block (name, description, id) and an array
 * block whose parameters.insert holds [[0, [entries]]]. CreateParameterSet builds the set from
 * that object. AddParameters walks the entries, recursing into nested sets and passing other
 * entries through GetParameter to ParameterConverter. GetSchemaIdsFromParameterSet walks the same
 * layout only to collect typeid strings, and ToJObject writes the layout that Create reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Converters.Utils;
using Autodesk.DataExchange.SchemaObjects.Base;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.DataExchange.Converters.ComponentConverters;

/// <summary>
/// Implementation of Converter for ParameterSet
/// </summary>
internal class ParameterSetConverter : Converter
{
    public ParameterSetConverter(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    /// <summary>
    /// Reads the layout by position (first property, second property), so key order in the JSON
    /// matters. Returns null instead of throwing for an empty object, a one-property parameter
    /// block, or any exception raised while parsing.
    /// </summary>
    public async Task<ParameterSet?> Create(JObject jObject)
    {
        try
        {
            // Getting the first property of jObject
            var jObjectFirstProperty = jObject.Properties().FirstOrDefault();
            if (null == jObjectFirstProperty)
            {
                return null;
            }
            // Retrieving the id of the jObject
            var id = jObjectFirstProperty.Name;

            // Getting the parameterset properties
            var jParamsetProperties = (JObject)jObjectFirstProperty.Value;

            // Getting the schema Id of the parameterset
            var schemaId = jParamsetProperties.Properties()
            .Select(item => item.Name)
            .FirstOrDefault();

            // Getting the first property of parameterset properties
            var jParams = ((JProperty)jParamsetProperties.Properties()
            .Select(item => item.Value)
            .FirstOrDefault()!.ElementAt(0)).Value;

            // A block with a single property has no array block at ElementAt(1), so it is logged
            // as a bad schema and rejected. Otherwise the array block's first child must hold an
            // insert array shaped [[0, [entries]]], and [0][1] picks the entry list. A missing
            // insert leaves that list null, and the set is returned with no parameters.
            if (((JObject)jParams).Count == 1)
            {
                Logging.logger?.Warning($"Parameter set schema is incorrect for parameter name {id} ");
                return null;
            }

            // Creating a parameterset
            var parameterSet = CreateParameterSet(jParams, schemaId, false);
            // Selecting the insert token of the parameters property
            var method = (JArray?)((JProperty)((JProperty)jParams.ElementAt(1)).Value.ElementAt(0)).Value.SelectToken("insert");

            // Getting the first array value
            var jParameters = method?[0][1];

            // Adding the parameters to the parameterset
            await AddParameters(jParameters, parameterSet);

            // Return parameterset object
            return parameterSet;
        }
        catch (ArgumentOutOfRangeException exception)
        {
            // ElementAt on too few properties throws this. It is logged like any other failure,
            // such as a bad cast or a missing key, and control falls through to return null.
            Logging.logger?.Error($"{exception.Message}",
                "Error in parameter set schema");
        }
        catch (Exception exception)
        {
            Logging.logger?.Error($"{exception.Message}",
                "Error in parameter set schema");
        }

        return null;
    }

    /// <summary>
    /// Name, description and id come from the token's String block. Type is the name of its second
    /// property, which at top level is the array&lt;...&gt; key.
    /// </summary>
    private ParameterSet CreateParameterSet(JToken jParamProperty, string? schemaId, bool isNestedParameterSet = false)
    {
        var parameterSet = new ParameterSet
        {
            Type = ((JProperty)jParamProperty.ElementAt(1)).Name,
            SchemaId = schemaId,
            Name = ((JValue)jParamProperty["String"]["name"]!).Value?.ToString()!,
            Description = ((JValue)jParamProperty["String"]["description"]!).Value?.ToString()!,
            Id = ((JValue)jParamProperty["String"]["id"]!).Value.ToString()!
        };
        // A nested entry is passed in whole, so its Type is replaced by the name of its last
        // property.
        if (isNestedParameterSet)
        {
            parameterSet.Type = ((JProperty)jParamProperty.Last!).Name;
        }
        return parameterSet;
    }

    /// <summary>
    /// Converts one non-set entry. For example, {typeid: "x", Float64: {value: 2.5}} gives schema
    /// id "x", type "Float64", and the 2.5 token as the value passed to ParameterConverter.
    /// </summary>
    private async Task<Parameter?> GetParameter(JObject item)
    {
        // Get the schema of the parameter
        var schemaId = item.GetValue("typeid")!.ToString();
        // In Rhino parameterset schema is in parameters
        // Skipping parameterset schema
        if (schemaId == "autodesk.design:parameters.parameterset-1.0.0")
        {
            return null;
        }

        // Getting the Type of the parameter from the last property
        var type = ((JProperty)item.Last!).Name;
        var jProperty = item.Properties().LastOrDefault();
        if (null == jProperty)
        {
            return null;
        }
        var properties = ((JObject)jProperty.Value).Properties()
            .Select(property => property.Value)
            .FirstOrDefault();
        // The schema id and type read here are passed along with the value, so ParameterConverter
        // does not re-read them from the entry.
        return await GetService<ParameterConverter>().GetParameterAsync(properties!, type, schemaId);
    }


    /// <summary>
    /// Returns the set's schema id first, then each top-level entry's typeid in order, with null
    /// for an entry that lacks one. A set with two parameters yields three ids. Entries inside
    /// nested sets are not visited. There is no exception handling here, so a malformed layout
    /// throws to the caller.
    /// </summary>
    public IEnumerable<string?> GetSchemaIdsFromParameterSet(JObject jObject)
    {
        var schemaIds = new List<string?>();

        // Getting the first property of jObject
        var jObjectFirstProperty = jObject.Properties().FirstOrDefault();
        if (null != jObjectFirstProperty)
        {
            // Getting the Schema Id of the parameterset
            var parameterSetSchemaId = ((JObject)jObjectFirstProperty.Value).Properties()
                .Select(item => item.Name)
                .FirstOrDefault();
            schemaIds.Add(parameterSetSchemaId);

            // Getting the properties of parameterset from jObject
            var jParamset = ((JObject)(((JObject)jObjectFirstProperty.Value).Properties()
                .Select(item => item.Value)
                .FirstOrDefault() as JObject)!.Properties().ElementAt(0).Value);

            // Checking if there are no parameters in the parameterset
            if (jParamset.Count == 1)
            {
                // Only the String block is present, so the list holds just the set's own schema
                // id.
                return schemaIds;
            }

            // Selecting the insert token of the parameters property
            var method = (JArray?)((JProperty)jParamset.Properties().ElementAt(1).Value.ElementAt(0)).Value.SelectToken("insert");

            // Getting the first array value
            var jParameters = method?[0][1];


            // A missing insert token leaves this null, and only the set's schema id is returned.
            if (null != jParameters)
            {
                // Iterating and adding schema Ids to the list
                foreach (JObject item in jParameters)
                {
                    // Each element must be a JObject, or the foreach cast throws.
                    var schemaId = item.GetValue("typeid")?.ToString();
                    schemaIds.Add(schemaId);
                }
            }
        }

        return schemaIds;
    }

    /// <summary>
    /// Fills parameterSet.Parameters in entry order, and a null token adds nothing. Recursion is
    /// depth-first, so a nested set's own parameters are filled before that set is added to its
    /// parent.
    /// </summary>
    private async Task AddParameters(JToken? parameters, ParameterSet parameterSet)
    {
        if (null == parameters)
        {
            return;
        }

        foreach (JObject item in parameters)
        {
            // typeid is required here. When reached from Create, a missing typeid throws and turns
            // the whole result into null.
            var schemaId = item.GetValue("typeid")!.ToString();
            var latestProperty = item.Properties().LastOrDefault();
            if (null == latestProperty)
            {
                continue;
            }
            Parameter parameter;
            // For a nested set, the entry's last property is its array block, and
            // parameters.insert is read from it as at top level.
            if (schemaId == "autodesk.design:parameters.parameterset-1.0.0")
            {
                parameter = CreateParameterSet(item, schemaId, true);
                var properties = latestProperty.Value;
                // Checking if the parameter set has any parameters
                if (properties["parameters"]!["insert"] == null)
                {
                    // If not adding the parameter set to parameter list
                    parameterSet.Parameters.Add(parameter);
                    continue;
                }
                // insert[0] is [0, [entries]], so its last element is the entry list. For example,
                // [[0, [p1, p2]]] gives [p1, p2].
                var lastToken = ((JArray)properties["parameters"]!["insert"]?[0]!).LastOrDefault();
                // An empty insert[0] has no entry list, so the nested set is added with no
                // parameters.
                if (null == lastToken)
                {
                    // If not adding the parameter set to parameter list
                    parameterSet.Parameters.Add(parameter);
                    continue;
                }
                // Adding the nested parameters to the nested parameter set
                await AddParameters(lastToken, parameter as ParameterSet);
            }
            else
            {
                // Entries that GetParameter returns null for are skipped, so one bad entry does
                // not fail the set.
                var parameterValue = await GetParameter(item);
                // Checking for parameter does exist or not
                if (parameterValue == null)
                {
                    continue;
                }
                parameter = parameterValue;
            }

            // Adding parameter to parametersList
            parameterSet.Parameters.Add(parameter);
        }
    }

    /// <summary>
    /// Writes the layout Create reads, with parameterValue as the only child under the schema key.
    /// Each entry in Parameters becomes {typeid: SchemaId, Type: {value: ...}}, the same shape
    /// GetParameter reads.
    /// </summary>
    public JObject ToJObject(ParameterSet parameterSet)
    {
        JArray jObjectRoot = new JArray();

        foreach (var parameter in parameterSet.Parameters)
        {
            // DataTypeConverter formats the raw ParameterValue according to the parameter's Type
            // before it is stored under "value".
            jObjectRoot.Add(new JObject
            {
                { "typeid", parameter.SchemaId },
                {parameter.Type, new JObject
                {
                    { "value", this.GetService<DataTypeConverter>().ParseParameterValue(parameter.Type, parameter.ParameterValue) },
                }}
            });

        }

        return new JObject()
        {
            {
                parameterSet.Id, new JObject()
                {
                    {
                        "autodesk.design:parameters.parameterset-1.0.0", new JObject()
                        {
                            {
                                "parameterValue", new JObject()
                                {
                                    {
                                        "String", new JObject()
                                        {
                                            { "name", parameterSet.Name },
                                            { "description", parameterSet.Description },
                                            { "id", parameterSet.Id }
                                        }
                                    },
                                    {
                                        "array<autodesk.parameter:parameter-2.0.0>", new JObject()
                                        {
                                            {
                                                "parameters", new JObject
                                                {
                                                    {
                                                        "insert", new JArray
                                                        {
                                                            new JArray
                                                            {
                                                                // Readers take the entry list from the second slot
                                                                // of this pair and do not read this leading 0.
                                                                0,
                                                                jObjectRoot
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        };
    }
}
