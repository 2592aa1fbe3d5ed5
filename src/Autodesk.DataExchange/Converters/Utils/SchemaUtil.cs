/*
 * Fills schema-object models (Unit, Group, BaseParameter, Spec) from schema definitions fetched
 * through ISchemaSDK. Each Populate method walks the schema's constants and maps the ids it knows
 * to properties. PopulateParameterAsync fetches and populates the group and spec schemas, and
 * PopulateSpecAsync in turn fetches each unit, so one parameter can trigger several sequential
 * schema fetches. Most failures are logged and swallowed, leaving the target partly filled.
 * GetSchema and GetSchemaAsync return null on error, and the Populate methods return without
 * changes when given a null schema.
 */
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.SchemaObjects.Parameters;
using Autodesk.DataExchange.SchemaObjects.Units;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Base;
using Autodesk.DataExchange.Schemas;
using Newtonsoft.Json;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Autodesk.DataExchange.Schemas.Models;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Autodesk.DataExchange.Converters.Utils
{
    internal class SchemaUtil
    {
        /// <summary>
        /// Set only by the IServiceProvider constructor; the parameterless constructor leaves it
        /// null.
        /// </summary>
        private IServiceProvider serviceProvider;

        /// <summary>
        /// Resolved once in the constructor, and used for every schema fetch and registration in
        /// this class.
        /// </summary>
        internal ISchemaSDK SchemaSDK;

        internal SchemaUtil()
        {

        }


        public SchemaUtil(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
            this.SchemaSDK = GetService<ISchemaSDK>();
        }

        protected T GetService<T>()
        {
            return serviceProvider.GetService<T>();
        }

        /// <summary>
        /// Only the "name" and "unitSystem" constants change the unit. A unitSystem value other
        /// than exactly "Metric" (case-sensitive, including null) becomes Imperial. A value that is
        /// not a string makes the cast throw, and the exception is logged below.
        /// </summary>
        internal void PopulateUnit( string entity, Unit unit, Schema schemaResponse, bool isFromWrite = false)
        {
            if (schemaResponse == null)
            {
                return;
            }
            try
            {

                // Read the constant values and set the response.
                if (schemaResponse.constants != null)
                {
                    foreach (Constant constant in schemaResponse.constants)
                    {

                        switch (constant.id)
                        {
                            case "parentUnits":
                                // ignoring this for now.
                                continue;

                            case "name":
                                unit.Name = (string)constant.value;
                                continue;

                            case "unitSystem":
                                if ((string)constant.value == "Metric")
                                {
                                    unit.UnitSystem = UnitSystem.Metric;
                                }
                                else
                                {
                                    unit.UnitSystem = UnitSystem.Imperial;
                                }
                                continue;

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(new Exception("Error getting schema for " + entity, ex));
            }

        }

        /// <summary>
        /// Synchronous fetch that logs any exception and returns null, so callers must handle null.
        /// </summary>
        internal Schema GetSchema(string entity, string customSchema)
        {
            try
            {
                return SchemaSDK.GetSchema(entity, customSchema);

            }
            catch (Exception ex)
            {
                ILogger? logger = Logging.logger;
                logger?.Error(new Exception("Error getting schema for " + entity, ex));
            }
            return null;
        }

        /// <summary>
        /// If "name" appears more than once, the last occurrence wins. TypeId is taken from the
        /// schema even when it has no constants.
        /// </summary>
        internal void PopulateGroup( string entity, Group group, Schema schemaResponse, bool isFromWrite = false)
        {
            if (schemaResponse == null)
            {
                return;
            }
            try
            {

                // Read the constant values and set the response.
                if (schemaResponse.constants != null)
                {
                    foreach (Constant constant in schemaResponse.constants)
                    {

                        if (constant.id == "name")
                        {
                            // update the group name
                            group.Name = (string)constant.value;
                        }
                    }

                }
                group.TypeId = schemaResponse.typeid;
            }
            catch (Exception ex)
            {
                ILogger? logger = Logging.logger;
                logger?.Error(new Exception("Error getting schema for " + entity, ex));
            }
        }

        /// <summary>
        /// Asynchronous counterpart of GetSchema with the same behaviour: it logs and returns null
        /// on failure.
        /// </summary>
        internal async Task<Schema> GetSchemaAsync(string entity)
        {
            try
            {
                return await this.SchemaSDK.GetSchemaAsync(entity).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(new Exception("Error getting schema for " + entity, ex));
            }
            return null;
        }

        /// <summary>
        /// Get Dictionary of all Schema's asynchronously using schema ids
        /// </summary>
        /// <param name="entities"></param>
        /// <returns></returns>
        internal async Task<Dictionary<string, Schema>> GetSchemasAsync(HashSet<string> entities)
        {
            // There is no try/catch here, so exceptions from the SDK reach the caller, unlike
            // GetSchemaAsync.
            return await SchemaSDK.GetSchemasAsync(entities).ConfigureAwait(false);
        }

        /// <summary>
        /// Register Custom Parameters and return Dictionary of parameterId#parameterVersion to schemaId
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        internal async Task<Dictionary<string, string>> RegisterCustomParameterSchemasAsync(List<ParameterPayload> parameters, string url)
        {
            // The whole list is serialized into one JSON payload and registered in a single SDK
            // call.
            string parameterPayloadJSON = JsonConvert.SerializeObject(parameters);
            return await SchemaSDK.RegisterCustomParameterSchemasAsync(parameterPayloadJSON, url).ConfigureAwait(false);
        }

        /// <summary>
        /// Constants are handled in their listed order, and the group and spec cases await further
        /// fetches. An exception at any step skips the remaining constants and is logged, leaving
        /// the parameter partly filled.
        /// </summary>
        internal async Task PopulateParameterAsync( string entity, BaseParameter param, Schema schemaResponse, bool isFromWrite = false)
        {
            if (schemaResponse == null)
            {
                return;
            }
            try
            {
                // Read the constant values and set the response.
                if (schemaResponse.constants != null)
                {

                    foreach (Constant constant in schemaResponse.constants)
                    {

                        switch (constant.id)
                        {
                            case "name":
                                param.Name = (string)constant.value;
                                continue;

                            case "sampleText":
                                param.SampleText = (string)constant.value;
                                continue;

                            case "readOnly":
                                // The cast requires a boxed bool. Any other value throws, which
                                // ends the loop through the catch below.
                                param.ReadOnly = (bool)constant.value;
                                continue;

                            case "description":
                                param.Description = (string)constant.value;
                                continue;

                            case "group":
                                // typedValue is read as a JObject and deserialized into Typedvalue
                                // to get its typeid.
                                string groupSchemaId = ((JToken)(JObject)constant.typedValue).ToObject<Typedvalue>().typeid;

                                // Fix for schemas registered in json file
                                // groupSchemaId will be without version
                                // We can retrieve the property first time.
                                if (String.IsNullOrEmpty(groupSchemaId))
                                {
                                    // When no typeid was found, an id is rebuilt from the raw JSON
                                    // text split on ':'. Segment 4, with quotes and spaces
                                    // removed, is joined by ':' to segment 5 cut at its first
                                    // quote. Fewer than six segments throws
                                    // IndexOutOfRangeException, which is caught and logged below.
                                    string[] typeIdList = constant.typedValue.ToString().Split(':');
                                    string inputTypeId = typeIdList[4].Replace("\"", String.Empty);
                                    string inputTypeVersion = typeIdList[5].Split('"')[0];
                                    inputTypeId = inputTypeId.Replace(" ", String.Empty);
                                    groupSchemaId = inputTypeId + ":" + inputTypeVersion;
                                }
                                // This fetch calls the SDK directly, not GetSchemaAsync, so a
                                // failure jumps to the catch. A null schema leaves the new Group
                                // with defaults, because PopulateGroup returns early.
                                Schema groupschema = await SchemaSDK.GetSchemaAsync(groupSchemaId).ConfigureAwait(false);
                                param.Group = new Group();
                                PopulateGroup(groupSchemaId, param.Group, groupschema, false);
                                continue;

                            case "spec":
                                // A typeid on the constant itself takes priority; otherwise it is
                                // read from typedValue as in the group case.
                                string specSchemaId = constant.typeid;
                                if (specSchemaId == null)
                                {
                                    specSchemaId = ((JToken)(JObject)constant.typedValue).ToObject<Typedvalue>().typeid;
                                    // Fix for schemas registered in json file
                                    // specSchemaId will be without version
                                    // We can retrieve the property first time.
                                    if (String.IsNullOrEmpty(specSchemaId))
                                    {
                                        string[] typeIdList = constant.typedValue.ToString().Split(':');
                                        string inputTypeId = typeIdList[4].Replace("\"", String.Empty);
                                        string inputTypeVersion = typeIdList[5].Split('"')[0];
                                        inputTypeId = inputTypeId.Replace(" ", String.Empty);
                                        specSchemaId = inputTypeId + ":" + inputTypeVersion;
                                    }
                                    // If no id can be found, the spec is skipped and the parameter
                                    // keeps its previous Spec.
                                    if (String.IsNullOrEmpty(specSchemaId))
                                    {
                                        continue;
                                    }
                                }


                                Schema specSchema = await SchemaSDK.GetSchemaAsync(specSchemaId).ConfigureAwait(false);
                                param.Spec = new Spec();
                                param.Spec.TypeId = specSchemaId;
                                // TypeId is set before population, and PopulateSpecAsync replaces
                                // it with the fetched schema's typeid whenever that schema is not
                                // null.
                                await PopulateSpecAsync(specSchemaId, param.Spec, specSchema, false);

                                // Only on the read path (isFromWrite false) is the stored integer
                                // index replaced by an enum id. The id is taken from the first
                                // property of the value-type schema whose value parses to that
                                // index. For example, ParameterValue 2 with a property {id "X",
                                // value 2} becomes "X". The parameter must be a Parameter for
                                // these casts to succeed.
                                if (param.Spec.Name == "Enumeration")
                                {

                                    // the value property contains an enum enumerationValue
                                    string valueTypeId = schemaResponse.properties.FirstOrDefault(item => item.id == "value")?.typeid;
                                    if (valueTypeId != null)
                                    {
                                        Schema valueTypeSchema = await SchemaSDK.GetSchemaAsync(valueTypeId).ConfigureAwait(false);
                                        if (!isFromWrite)
                                        {
                                            int enumIndexValue = (int)((Parameter)param).ParameterValue;

                                            // traverse through the properties and get the property with property.value == enumIndexValue
                                            ((Parameter)param).ParameterValue = valueTypeSchema.properties.FirstOrDefault(item => int.Parse(item.value.ToString()) == enumIndexValue).id;

                                        }
                                    }
                                }
                                continue;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                ILogger? logger = Logging.logger;
                logger?.Error(new Exception("Error getting schema for " + entity, ex));
            }
        }


        /// <summary>
        /// Convenience overload that fetches the schema first. A failed or null fetch leaves the
        /// parameter untouched.
        /// </summary>
        internal async Task PopulateParameterAsync( string entity, BaseParameter param, bool isFromWrite = false)
        {

            Schema schemaResponse = await GetSchemaAsync(entity);
            if (schemaResponse != null)
            {
                await PopulateParameterAsync(entity, param, schemaResponse, isFromWrite);
            }
        }

        /// <summary>
        /// Maps "name", "applicableUnits" and "storageUnit". Each unit reference is fetched and
        /// populated into a new Unit that also records its schema id as TypeId.
        /// </summary>
        public async Task PopulateSpecAsync( string entity, Spec spec, Schema schemaResponse, bool isFromWrite = false)
        {
            if (schemaResponse == null)
            {
                return;
            }
            try
            {

                // Read the constant values and set the response.
                if (schemaResponse.constants != null)
                {
                    foreach (Constant constant in schemaResponse.constants)
                    {

                        switch (constant.id)
                        {

                            case "name":
                                spec.Name = (string)constant.value;
                                continue;

                            case "applicableUnits":
                                JArray applicableUnits = (JArray)constant.typedValue;
                                // The array is allocated only when ApplicableUnits is null, sized
                                // to the JSON count. An existing array is overwritten from index 0
                                // and must be at least that long.
                                if (spec.ApplicableUnits == null)
                                {
                                    int size = applicableUnits.Count;
                                    spec.ApplicableUnits = new Autodesk.DataExchange.SchemaObjects.Units.Unit[size];
                                }
                                int index = 0;
                                foreach (JToken applicableUnit in applicableUnits)
                                {
                                    string appUnitSchemaID = ((JToken)(JObject)applicableUnit).ToObject<Typedvalue>().typeid;

                                    Schema appUnitSchema = await SchemaSDK.GetSchemaAsync(appUnitSchemaID).ConfigureAwait(false);
                                    Unit unit = new Unit();
                                    unit.TypeId = appUnitSchemaID;
                                    PopulateUnit(appUnitSchemaID, unit, appUnitSchema, false);
                                    // The unit is stored even when its schema fetch returned null.
                                    // In that case only its TypeId is set, because PopulateUnit
                                    // returns early.
                                    spec.ApplicableUnits[index] = unit;
                                    index = index + 1;

                                }
                                continue;
                            case "storageUnit":
                                string storObjID = ((JToken)(JObject)constant.typedValue).ToObject<Typedvalue>().typeid;

                                Schema storUnitSchema = await SchemaSDK.GetSchemaAsync(storObjID).ConfigureAwait(false);
                                Unit storageUnit = new Unit();
                                storageUnit.TypeId = storObjID;
                                PopulateUnit(storObjID, storageUnit, storUnitSchema, false);
                                spec.StorageUnit = storageUnit;
                                continue;
                        }
                    }
                }

                // TypeId is assigned after the loop, so an exception while reading constants
                // leaves it unset.
                spec.TypeId = schemaResponse.typeid;
            }
            catch (Exception ex)
            {
                ILogger? logger = Logging.logger;
                logger?.Error(new Exception("Error getting schema for " + entity, ex));
            }

        }


    }
}
