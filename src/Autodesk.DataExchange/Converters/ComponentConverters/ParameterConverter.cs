/*
 * Converts parameter components between nested JSON and Parameter objects. Create reads the first
 * asset key and first schema key, hands parameter sets to ParameterSetConverter, and otherwise
 * sends the typed value to GetParameterAsync, which parses it with DataTypeConverter and completes
 * it through SchemaUtil. GetSchemaIdsFromParameterComponent reads schema ids the same way.
 * ToJObject writes parameters back in the shape Create reads: name, schema id, "parameterValue",
 * type, "value".
 */
namespace Autodesk.DataExchange.Converters.ComponentConverters
{
    using Autodesk.DataExchange.Converters.Utils;
    using Autodesk.DataExchange.Schemas;
    using Autodesk.DataExchange.SchemaObjects.Components;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    internal class ParameterConverter : Converter
    {
        private const string ParameterSetSchemaId = "autodesk.design:parameters.parameterset-1.0.0";

        public ParameterConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task<Parameter> Create(JObject component)
        {
            // Only the first property is read at each level: asset token, then schema id, then its
            // inner entry.
            var jAssetToken = component.Properties().FirstOrDefault();
            var assetToken = jAssetToken.Name;
            var schemaId = ((JObject)jAssetToken.Value).Properties().Select(item => item.Name).FirstOrDefault();

            // The schema entry's first property is unwrapped, and the name of its first property
            // becomes the parameter type. This runs before the parameter-set check, so set
            // components must fit this shape too.
            var jParamValues = ((JProperty)((JObject)jAssetToken.Value).Properties().Select(item => item.Value).FirstOrDefault()
                .ElementAt(0)).Value;
            var paramType = ((JProperty)jParamValues.ElementAt(0)).Name;


            if (schemaId == ParameterSetSchemaId)
            {
                return await GetService<ParameterSetConverter>().Create(component);
            }

            var paramValue = jParamValues[paramType]["value"];
            return await GetParameterAsync(paramValue, paramType, schemaId);
        }

        public async Task<Parameter> GetParameterAsync(JToken jParamValue, string paramType, string schemaId)
        {
            // An absent value yields null rather than a parameter.
            if (jParamValue is null)
            {
                return null;
            }

            object paramValue;
            // Arrays and scalar values are parsed by type; a JSON object or any other token
            // throws.
            if (jParamValue is JArray jArray)
            {
                paramValue = GetService<DataTypeConverter>().ParseParameterValue(paramType, (JArray)jParamValue);
            }
            else if (jParamValue is JValue jValue)
            {
                paramValue = GetService<DataTypeConverter>().ParseParameterValue(paramType, (JValue)jParamValue);
            }
            else
            {
                throw new Exception($"Parameter Value is unexpected");
            }

            var retParam = new Parameter()
            {
                Type = paramType,
                SchemaId = schemaId,
                ParameterValue = paramValue
            };

            // SchemaUtil completes the parameter from its schema id before it is returned.
            await GetService<SchemaUtil>().PopulateParameterAsync(schemaId, retParam, false);
            return retParam;
        }

        public IEnumerable<string> GetSchemaIdsFromParameterComponent(JObject component)
        {
            var jAssetToken = component.Properties().FirstOrDefault();
            var schemaId = ((JObject)jAssetToken.Value).Properties().Select(item => item.Name).FirstOrDefault();

            // Need to process recursively for nested parameter values in parameterset
            if (schemaId == ParameterSetSchemaId)
            {
                var schemas = GetService<ParameterSetConverter>().GetSchemaIdsFromParameterSet(component);
                // A null result from the set converter becomes an empty sequence, so callers can
                // always enumerate it.
                return schemas ?? Enumerable.Empty<string>();
            }

            return new[] { schemaId };
        }

        public JObject ToJObject(string assetId, List<Parameter> parameters)
        {
            var jObj = new JObject();
            foreach (var parameter in parameters)
            {
                // Null parameters are skipped, as are parameters whose value parses to null; the
                // latter are logged with the asset id and the serialized parameter.
                if (parameter is null)
                    continue;

                var paramValue = GetService<DataTypeConverter>().ParseParameterValue(parameter.Type, parameter.ParameterValue);
                if (paramValue == null)
                {
                    string parameterDetails = JsonConvert.SerializeObject(parameter);
                    Logging.logger?.Error("Unexpected null value for parameter. Details: AssetId = " + assetId + ", ParameterDetails = " + parameterDetails);
                    continue;
                }

                // Built-in names come from the schema id:
                // "autodesk.design:parameters.parameterset-1.0.0" gives "parameters.parameterset".
                // An id without ':' throws here.
                var paramName = parameter.IsCustomParameter
                    ? parameter.Name
                    : parameter.SchemaId.Split(':')[1].Split('-')[0];
                // JObject.Add throws if two parameters resolve to the same name.
                jObj.Add(paramName, new JObject()
                {
                    {
                        parameter.SchemaId, new JObject()
                        {
                            {
                                "parameterValue", new JObject()
                                {
                                    {
                                        parameter.Type, new JObject
                                        {
                                            { "value", paramValue }
                                        }
                                    }
                                }
                            }
                        }
                    },
                });
            }

            return jObj;
        }
    }
}
