/*
 * Converts instance assets between the server's asset response and the sync create, update and
 * remove requests. Create reads the insert component map, which is keyed by schema name. It hands
 * each known block to a dedicated converter resolved through the service provider, then turns
 * every key it can resolve into a typed object through the component schema cache and
 * DynamicConverter. Update records whether a newer asset differs from an existing one and copies
 * its editable fields across. ToCreateRequest and ToUpdateRequest let BaseAssetConverter fill the
 * shared fields and then call PopulateComponents to write the insert map, while ToRemoveRequest
 * needs only the shared fields.
 */
using Autodesk.DataExchange.Converters.ComponentConverters;
using Autodesk.DataExchange.Converters.DynamicConverter;
using Autodesk.DataExchange.Converters.Utils;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Converters.AssetConverters
{
    internal class InstanceAssetConverter : Converter
    {
        public InstanceAssetConverter(IServiceProvider serviceProvider) : base(serviceProvider)
        { 
        }

        /// <summary>
        /// The component converters are awaited one after another, so the parameters keep the order
        /// of the JSON properties they came from.
        /// </summary>
        public async Task<InstanceAsset> Create(AssetResponse assetResponse)
        {
            if (assetResponse == null)
            {
                throw new ArgumentNullException(nameof(assetResponse));
            }
            InstanceAsset asset = new InstanceAsset();

            // The null-conditional chain yields null when Components, Data or Insert is missing,
            // so all three cases take the early return.
            IDictionary<string, object> jInsertComponents = assetResponse.Components?.Data?.Insert;
            if (jInsertComponents == null)
            {
                // This return comes before SetCommonProperties, so the asset keeps its default
                // common properties and Components stays null.
                return asset;
            }

            GetService<BaseAssetConverter>().SetCommonProperties(assetResponse, asset);

            if (jInsertComponents.ContainsKey("autodesk.design:components.transformation-1.0.0"))
            {
                // The explicit cast throws InvalidCastException if the stored value is some other
                // object type, for example a JArray.
                var transformationObj = (JObject)jInsertComponents["autodesk.design:components.transformation-1.0.0"];
                asset.Transformation = GetService<TransformationConverter>().Create(transformationObj);
            }

            if (jInsertComponents.ContainsKey("autodesk.design:components.parameter-1.0.0"))
            {
                var objects = (JObject)jInsertComponents["autodesk.design:components.parameter-1.0.0"];
                // The list is created even when the block has no properties, so Parameters ends up
                // empty rather than null.
                asset.Parameters = new List<Parameter>();
                foreach (var jobj in objects.Properties())
                {
                    // Each property is wrapped in a JObject of its own, so the converter sees a
                    // single name/value pair. A null result is dropped on the next line.
                    Parameter parameter = await GetService<ParameterConverter>().Create(new JObject(jobj));
                    if (parameter != null)
                    {
                        asset.Parameters.Add(parameter);
                    }
                }
            }

            if (jInsertComponents.ContainsKey("autodesk.design:components.referenceParameter-1.0.0"))
            {
                var objects = (JObject)jInsertComponents["autodesk.design:components.referenceParameter-1.0.0"];
                // When the stored value is null, the block is skipped and ReferenceParameters
                // stays null.
                if (objects != null)
                {
                    asset.ReferenceParameters = new List<ReferenceParameter>();
                    foreach (var jobj in objects.Properties())
                    {
                        ReferenceParameter referenceParameter = await GetService<ReferenceParameterConverter>().Create(new JObject(jobj));
                        // The converter's result is added as returned, with no null filter here.
                        asset.ReferenceParameters.Add(referenceParameter);
                    }
                }
            }

            if (jInsertComponents.ContainsKey("autodesk.design:components.referenceNameOnlyParameter-1.0.0"))
            {
                var objects = (JObject)jInsertComponents["autodesk.design:components.referenceNameOnlyParameter-1.0.0"];
                if (objects != null)
                {
                    asset.ReferenceNameOnlyParameters = new List<ReferenceNameOnlyParameter>();
                    foreach (var jobj in objects.Properties())
                    {
                        ReferenceNameOnlyParameter referenceNameOnlyParameter = await GetService<ReferenceNameOnlyParameterConverter>().Create(new JObject(jobj));
                        asset.ReferenceNameOnlyParameters.Add(referenceNameOnlyParameter);
                    }
                }
            }

            if (jInsertComponents.ContainsKey("autodesk.design:components.unit-1.0.0"))
            {
                var unitObj = (JObject)jInsertComponents["autodesk.design:components.unit-1.0.0"];
                if (unitObj != null)
                {
                    // SelectToken returns null when the sub-key is absent, so UnitConverter.Create
                    // receives null for a missing unit.
                    var displayLengthUnitObj = (JObject)unitObj.SelectToken("displayLengthUnit");
                    asset.DisplayLengthUnit = await GetService<UnitConverter>().Create(displayLengthUnitObj);

                    var lengthUnitObj = (JObject)unitObj.SelectToken("lengthUnit");
                    asset.LengthUnit = await GetService<UnitConverter>().Create(lengthUnitObj);
                }
            }

            if (jInsertComponents.ContainsKey("autodesk.design:components.originalSystemId-1.0.0"))
            {
                var originalIdObj = (JObject)jInsertComponents["autodesk.design:components.originalSystemId-1.0.0"];
                // Reads the path originalId → String → originalId. A missing level at any step
                // gives null instead of throwing.
                asset.OriginalSystemId = (string)originalIdObj["originalId"]?["String"]?["originalId"];
            }

            // All components info
            asset.Components = new Dictionary<string, object>();

            // Use the component schema cache to resolve the class for each component.
            var objDefinitionManager = GetService<ComponentSchemaManager>();
            // This pass covers every key in the insert map, including the ones already mapped
            // above. If the schema manager is missing or empty, Components stays an empty
            // dictionary and only a warning is logged.
            if (objDefinitionManager != null && objDefinitionManager.Count > 0)
            {
                foreach (var keyValuePair in jInsertComponents)
                {
                    // A key with no class name in the schema cache is logged and skipped, so the
                    // remaining keys are still converted.
                    var fullyQualifiedName = objDefinitionManager.GetFullyQualifiedClassName(keyValuePair.Key);
                    if (fullyQualifiedName == null)
                    {
                        Logging.logger?.Error($"Unable to find class name for: {keyValuePair.Key}", nameof(Create));
                        continue;
                    }

                    // Type.GetType with a name that is not assembly-qualified searches only the
                    // calling assembly and the core library, and returns null otherwise.
                    var type = System.Type.GetType(fullyQualifiedName);
                    if ( type == null )
                    {
                        Logging.logger?.Error($"Unable to identify Type for: {keyValuePair.Key}, objectName : {fullyQualifiedName}", nameof(Create));
                        continue;
                    }
                    // The keys come from a dictionary, so they are unique and Add cannot hit a
                    // duplicate here.
                    asset.Components.Add(keyValuePair.Key, GetService<DynamicConverter.DynamicConverter>().ToObject((JObject)keyValuePair.Value, type));
                }
            }
            else if (objDefinitionManager == null)
            {
                Logging.logger?.Warning("ComponentSchemas is null", nameof(Create));
            }
            else
            {
                Logging.logger?.Warning("ComponentSchemas is empty", nameof(Create));
            }

            return asset;
        }

        /// <summary>
        /// The existing asset is updated in place, and both assets end up carrying the same
        /// IsChanged flag. Components and OriginalSystemId are not copied.
        /// </summary>
        public void Update(InstanceAsset originalAsset, InstanceAsset updateAsset)
        {
            if (originalAsset == null)
            {
                throw new ArgumentNullException(nameof(originalAsset));
            }
            if (updateAsset == null)
            {
                throw new ArgumentNullException(nameof(updateAsset));
            }

            // The comparison runs before the fields are overwritten, so it sees the original
            // values.
            originalAsset.IsChanged = !originalAsset.IsSame(updateAsset);
            updateAsset.IsChanged = originalAsset.IsChanged;

            originalAsset.Parameters = updateAsset.Parameters;
            originalAsset.ReferenceNameOnlyParameters = updateAsset.ReferenceNameOnlyParameters;
            originalAsset.ReferenceParameters = updateAsset.ReferenceParameters;
            originalAsset.Transformation = updateAsset.Transformation;
            originalAsset.DisplayLengthUnit = updateAsset.DisplayLengthUnit;
            originalAsset.LengthUnit = updateAsset.LengthUnit;
        }

        /// <summary>
        /// The insert map is filled in the request's own Components.Insert, after the base
        /// converter has set the shared fields.
        /// </summary>
        public SyncCreateAssetRequest ToCreateRequest(InstanceAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            SyncCreateAssetRequest createAssetRequest = new SyncCreateAssetRequest();
            GetService<BaseAssetConverter>().ToCreateRequest(asset, createAssetRequest);

            PopulateComponents(asset, createAssetRequest.Components.Insert);

            return createAssetRequest;
        }

        public SyncUpdateAssetRequest ToUpdateRequest(InstanceAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            SyncUpdateAssetRequest updateRequest = new SyncUpdateAssetRequest();
            GetService<BaseAssetConverter>().ToUpdateRequest(asset, updateRequest);

            PopulateComponents(asset, updateRequest.Components.Insert);

            return updateRequest;
        }

        /// <summary>
        /// A remove request carries only the shared fields and no components.
        /// </summary>
        public SyncRemoveAssetRequest ToRemoveRequest(InstanceAsset asset)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            SyncRemoveAssetRequest removeAssetRequest = new SyncRemoveAssetRequest();
            GetService<BaseAssetConverter>().ToRemoveRequest(asset, removeAssetRequest);

            return removeAssetRequest;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so the target map must not
        /// already hold any key written here. A null or empty field is omitted, not sent as an
        /// empty block.
        /// </summary>
        public void PopulateComponents(InstanceAsset asset, IDictionary<string, object> jInsertComponents)
        {
            if (asset == null)
            {
                throw new ArgumentNullException(nameof(asset));
            }

            if (jInsertComponents == null)
            {
                throw new ArgumentNullException(nameof(jInsertComponents));
            }

            if(asset.Transformation != null)
            {
                jInsertComponents.Add("autodesk.design:components.transformation-1.0.0", (JObject)GetService<TransformationConverter>().ToJObject(asset.Transformation));
            }

            // One unit block holds both units, so it is written when either unit is set. The other
            // unit is passed through as null in that case.
            if (asset.DisplayLengthUnit != null || asset.LengthUnit != null)
            {
                jInsertComponents.Add("autodesk.design:components.unit-1.0.0", (JObject)GetService<UnitConverter>().ToJObject(asset.DisplayLengthUnit, asset.LengthUnit, null));
            }

            // An empty list is skipped just like a null one, so no parameter block is sent for
            // zero parameters.
            if (asset.Parameters != null && asset.Parameters.Count > 0)
            {
                // The parameter converter also receives the asset Id along with the list.
                jInsertComponents.Add("autodesk.design:components.parameter-1.0.0", (JObject)GetService<ParameterConverter>().ToJObject(asset.Id, asset.Parameters));
            }

            if (asset.ReferenceNameOnlyParameters != null && asset.ReferenceNameOnlyParameters.Count > 0)
            {
                jInsertComponents.Add("autodesk.design:components.referenceNameOnlyParameter-1.0.0", (JObject)GetService<ReferenceNameOnlyParameterConverter>().ToJObject(asset.ReferenceNameOnlyParameters));
            }

            if (asset.ReferenceParameters != null && asset.ReferenceParameters.Count > 0)
            {
                jInsertComponents.Add("autodesk.design:components.referenceParameter-1.0.0", (JObject)GetService<ReferenceParameterConverter>().ToJObject(asset.ReferenceParameters));
            }

            if (asset.Components != null && asset.Components.Count > 0)
            {
                // Loop through all custom components and pack it for update / create server request
                foreach (var customComponent in asset.Components)
                {
                    // Each custom component is serialized by DynamicConverter and cast to JObject.
                    // A result of any other JSON type would throw at this cast.
                    jInsertComponents.Add(customComponent.Key, (JObject)GetService<DynamicConverter.DynamicConverter>().ToJObject(customComponent.Value));
                }
            }
        }
    }
}
