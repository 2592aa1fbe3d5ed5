/*
 * Builds a FulfillmentSyncRequest from an ExchangeData. It picks the assets to sync and attaches
 * schemas to the parameters of instance and design assets. It then uses the AssetConverter,
 * RelationshipConverter and SchemaConverter from the service provider to turn the assets,
 * relationships and schemas into the request. Parameter preparation changes shared objects: custom
 * parameter schema IDs are rewritten in place into a namespaced form, generated local schemas are
 * added to the ExchangeData, and every parameter is then populated from a merged dictionary of
 * fetched and local schemas. Because of this, schema population has to finish before assets and
 * schemas are converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Autodesk.DataExchange.Converters;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.Schemas.Models;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Base;
using Autodesk.DataExchange.SchemaObjects.Components;

namespace Autodesk.DataExchange.ClientServices
{
    /// <summary>
    /// Holds no state besides the injected provider; each call gets its converters and SchemaUtil
    /// from it again through GetService.
    /// </summary>
    internal class FulfillmentSyncRequestHandler
    {
        private readonly IServiceProvider serviceProvider;

        public FulfillmentSyncRequestHandler(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        /// <summary>
        /// exchangeSchemaNameSpace may be null or empty, in which case no custom parameter is
        /// renamed and no local schema is generated; exchangeData must be non-null and have a
        /// RootAsset, whose Id becomes the request root.
        /// </summary>
        public async Task<FulfillmentSyncRequest> GetFulfillmentSyncRequest(string exchangeSchemaNameSpace, ExchangeData exchangeData)
        {
            if (exchangeData == null)
            {
                throw new ArgumentNullException(nameof(exchangeData));
            }

            // Prepare FulfillmentSyncRequest
            var request = new FulfillmentSyncRequest()
            {
                Root = exchangeData.RootAsset.Id
            };

            // Each stage is wrapped in StartTracking and StopTracking calls with the same key, so
            // every stage is timed separately.
            Insights.Metrics.StartTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.GetListOfAssetsForSyncStage");
            var listOfAssets = GetListOfAssetsForSyncStage(exchangeData);
            Insights.Metrics.StopTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.GetListOfAssetsForSyncStage");

            Insights.Metrics.StartTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.FetchAndPopulateParameterSchemas");
            // Must run before the conversions below, because it rewrites parameter schema IDs on
            // the same asset objects in listOfAssets and adds local schemas to exchangeData before
            // GetSchemas is read.
            await FetchAndPopulateParameterSchemasAsync(listOfAssets, exchangeSchemaNameSpace, exchangeData).ConfigureAwait(false);
            Insights.Metrics.StopTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.FetchAndPopulateParameterSchemas");

            // Convert all assets to SyncAssetRequest
            Insights.Metrics.StartTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.AssetToSyncResult");
            var assetToSyncResult = await serviceProvider.GetService<AssetConverter>().AssetListToSyncRequest(listOfAssets).ConfigureAwait(false);
            Insights.Metrics.StopTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.AssetToSyncResult");

            // Convert all relationships to SyncRelationshipRequest
            Insights.Metrics.StartTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.RelationshipToSyncRequest");
            var relationshipToSyncResult = serviceProvider.GetService<RelationshipConverter>().GetCreateRequest(exchangeData);
            Insights.Metrics.StopTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.RelationshipToSyncRequest");

            Insights.Metrics.StartTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.SchemaToSyncRequest");
            var schemaList = exchangeData.GetSchemas();
            // When there are no schemas, request.Schemas is left unset instead of being given an
            // empty conversion.
            if (schemaList != null && schemaList.Count != 0)
            {
                request.Schemas = serviceProvider.GetService<SchemaConverter>().SchemaListToSyncRequest(schemaList);
            }

            Insights.Metrics.StopTracking("FulfillmentSyncRequestHandler.GetFulfillmentSyncRequest.SchemaToSyncRequest");

            request.Assets = assetToSyncResult;
            request.Relationships = relationshipToSyncResult;

            return request;
        }

        /// <summary>
        /// This method filters the list of assets to be used for syncing with the DataExchange API based on certain conditions.
        /// </summary>
        private List<BaseAsset> GetListOfAssetsForSyncStage(ExchangeData exchangeData)
        {
            var listOfAssets = new List<BaseAsset>();
            // Geometry assets pass only when deleted locally or of a listed geometry type, binary
            // assets are dropped, and every other asset is kept unchanged.
            foreach (BaseAsset asset in exchangeData.UnfilteredList())
            {
                if (asset is GeometryAsset)
                {
                    GeometryAsset geometryAsset = asset as GeometryAsset;
                    GeometryType? currentType = (asset as GeometryAsset)?.Geometry?.Geometry?.Type;
                    // The DeletedLocal case is matched first, so a deleted asset is kept even when
                    // its geometry is null; a non-deleted asset whose geometry or type is null
                    // matches no case and is dropped, as is any type not listed.
                    switch (geometryAsset != null && geometryAsset.Status == Status.DeletedLocal)
                    {
                        case true:
                        case false when currentType == GeometryType.Brep:
                        case false when currentType == GeometryType.SubDMesh:
                        case false when currentType == GeometryType.PolygonMesh:
                        case false when currentType == GeometryType.Custom:
                        case false when currentType == GeometryType.Unknown:
                        case false when currentType == GeometryType.Primitive:
                        case false when currentType == GeometryType.DesignPoint:
                            listOfAssets.Add(asset);
                            break;
                    }
                    // Keeps geometry assets from reaching the binary check below, where they would
                    // be added a second time.
                    continue;
                }

                if (!(asset is BinaryAsset))
                {
                    listOfAssets.Add(asset);
                }
            }

            return listOfAssets;
        }

        private async Task FetchAndPopulateParameterSchemasAsync(List<BaseAsset> allAssets, string exchangeSchemaNameSpace, ExchangeData exchangeData)
        {
            var schemaUtil = serviceProvider.GetService<Converters.Utils.SchemaUtil>();

            // Starts empty so that the ID exclusion and the merge below still work when no
            // namespace is given.
            var localCustomParameterSchemaDict = new Dictionary<string, Schema>();
            // A lazy query over allAssets; it is enumerated again in the population loop and
            // yields the same assets there.
            var designAndInstanceAssets = allAssets.Where(asset => asset is InstanceAsset || asset is DesignAsset);
            var allParameters = ParseAndGetAllParameters(designAndInstanceAssets);

            HashSet<string> allParameterSchemaIDs;
            // Without a namespace, custom parameters keep their IDs and are resolved like any
            // other parameter.
            if (!string.IsNullOrEmpty(exchangeSchemaNameSpace))
            {
                var unregisteredCustomParameters = FilterAndCurateUnregisteredCustomParameters(allParameters, exchangeSchemaNameSpace);
                if (unregisteredCustomParameters != null && unregisteredCustomParameters.Count() > 0)
                {
                    // Local schemas are generated only for parameters that were renamed, and are
                    // added to exchangeData so they travel with the request schemas.
                    localCustomParameterSchemaDict = await CreateAndGetLocalCustomParameterSchemas(unregisteredCustomParameters).ConfigureAwait(false);
                    AddLocalCustomParameterSchemasToExchangeData(localCustomParameterSchemaDict, exchangeData);
                }
            }

            // Read after the rewrite, so renamed custom parameters contribute their full IDs; IDs
            // that have a locally generated schema are then excluded, so only the rest are fetched
            // remotely.
            allParameterSchemaIDs = GetAllParameterSchemaIDs(allParameters);
            allParameterSchemaIDs = allParameterSchemaIDs.Where(id => !localCustomParameterSchemaDict.ContainsKey(id)).ToHashSet<string>();
            var schemaDict = await schemaUtil.GetSchemasAsync(allParameterSchemaIDs).ConfigureAwait(false);

            // Local schemas are merged in without replacing a fetched schema that has the same ID.
            foreach (var keyval in localCustomParameterSchemaDict)
            {
                if (!schemaDict.ContainsKey(keyval.Key))
                {
                    schemaDict.Add(keyval.Key, keyval.Value);
                }
            }

            // If nothing was fetched or generated, parameters are not populated at all.
            if (schemaDict.Count > 0)
            {
                foreach (var asset in designAndInstanceAssets)
                {
                    await HandlePopulationOfParameters(asset, schemaDict).ConfigureAwait(false);
                }
            }
        }

        private void AddLocalCustomParameterSchemasToExchangeData(Dictionary<string, Schema> localCustomParameterSchemaDict, ExchangeData exchangeData)
        {
            foreach (Schema localSchema in localCustomParameterSchemaDict.Values)
            {
                exchangeData.AddSchema(localSchema);
            }
        }

        /// <summary>
        /// Only items that are Parameter instances get a schema; a result that SchemaUtil.GetSchema
        /// returns as null is skipped, and only the first schema per ID is kept.
        /// </summary>
        private async Task<Dictionary<string, Schema>> CreateAndGetLocalCustomParameterSchemas(IEnumerable<BaseParameter> unregisteredCustomParameters)
        {
            var localCustomParameterSchemas = new Dictionary<string, Schema>();
            var schemaUtil = serviceProvider.GetService<Converters.Utils.SchemaUtil>();
            var paramUtils = new ParameterUtilites();
            foreach (var param in unregisteredCustomParameters)
            {
                if (param is Parameter)
                {
                    // The parameter is converted first, and its generated schema content is then
                    // wrapped under the parameter's already rewritten SchemaId.
                    var registeredParam = paramUtils.GetParameter(param as Parameter);
                    var generator = new CustomParameterSchemaGenerator(schemaUtil, registeredParam);
                    var generatedSchema = await generator.GetCustomParameterSchemaAsync().ConfigureAwait(false);
                    var localSchema = schemaUtil.GetSchema(param.SchemaId, generatedSchema);
                    if (localSchema != null && !localCustomParameterSchemas.ContainsKey(param.SchemaId))
                    {
                        localCustomParameterSchemas.Add(param.SchemaId, localSchema);
                    }
                }
            }

            return localCustomParameterSchemas;
        }

        private HashSet<string> GetAllParameterSchemaIDs(IEnumerable<BaseParameter> allParameters)
        {
            return allParameters.Select(param => param.SchemaId).ToHashSet();
        }

        /// <summary>
        /// Renames, in place, each custom parameter that lacks a full ID; for example, namespace
        /// "ns" and ID "Width" give "exchange.parameter.ns:Width-1.0.0". Every matching parameter
        /// is renamed, but only the first per resulting ID is returned, so each schema is generated
        /// once. A second call leaves parameters that are already renamed alone.
        /// </summary>
        private IEnumerable<BaseParameter> FilterAndCurateUnregisteredCustomParameters(List<BaseParameter> allParameters, string exchangeSchemaNameSpace)
        {
            var unregisteredCustomParameters = new Dictionary<string, BaseParameter>();
            foreach (var param in allParameters)
            {
                // IsCustomParameter is tested first, so only custom parameters reach
                // AlreadyHasFullSchemaID, which throws on a null or empty ID.
                if (param.IsCustomParameter && !AlreadyHasFullSchemaID(param.SchemaId))
                {
                    param.SchemaId = $"exchange.parameter.{exchangeSchemaNameSpace}:{param.SchemaId}-1.0.0";
                    if (!unregisteredCustomParameters.ContainsKey(param.SchemaId))
                    {
                        unregisteredCustomParameters.Add(param.SchemaId, param);
                    }
                }
            }

            return unregisteredCustomParameters.Values;
        }

        /// <summary>
        /// A full ID is recognized only by its exchange.parameter prefix.
        /// </summary>
        private bool AlreadyHasFullSchemaID(string schemaId)
        {
            if (string.IsNullOrEmpty(schemaId))
            {
                throw new ArgumentNullException("schemaId", "schemaID cannot be null");
            }

            return schemaId.StartsWith("exchange.parameter");
        }

        private List<BaseParameter> ParseAndGetAllParameters(IEnumerable<BaseAsset> designAndInstanceAssets)
        {
            var allParameters = new List<BaseParameter>();
            foreach (BaseAsset geometryTypeAsset in designAndInstanceAssets)
            {
                allParameters.AddRange(GetParametersFromAsset(geometryTypeAsset));
            }

            return allParameters;
        }

        /// <summary>
        /// InstanceAsset is tested before DesignAsset; any other asset type contributes no
        /// parameters.
        /// </summary>
        private IEnumerable<BaseParameter> GetParametersFromAsset(BaseAsset asset)
        {
            if (asset is InstanceAsset instanceAsset)
            {
                return GetInstanceAssetParameters(instanceAsset);
            }
            else if (asset is DesignAsset designAsset)
            {
                return GetDesignAssetParameters(designAsset);
            }

            return Enumerable.Empty<BaseParameter>();
        }

        /// <summary>
        /// Joins the plain, reference and name-only parameter lists in that order, skipping any
        /// list that is null.
        /// </summary>
        private IEnumerable<BaseParameter> GetInstanceAssetParameters(InstanceAsset instanceAsset)
        {
            var parameters = new List<BaseParameter>();
            if (instanceAsset.Parameters != null)
            {
                parameters.AddRange(instanceAsset.Parameters);
            }

            if (instanceAsset.ReferenceParameters != null)
            {
                parameters.AddRange(instanceAsset.ReferenceParameters);
            }

            if (instanceAsset.ReferenceNameOnlyParameters != null)
            {
                parameters.AddRange(instanceAsset.ReferenceNameOnlyParameters);
            }

            return parameters;
        }

        /// <summary>
        /// Gathers parameters the same way as for instance assets, from the DesignAsset lists.
        /// </summary>
        private IEnumerable<BaseParameter> GetDesignAssetParameters(DesignAsset designAsset)
        {
            var parameters = new List<BaseParameter>();
            if (designAsset.Parameters != null)
            {
                parameters.AddRange(designAsset.Parameters);
            }

            if (designAsset.ReferenceParameters != null)
            {
                parameters.AddRange(designAsset.ReferenceParameters);
            }

            if (designAsset.ReferenceNameOnlyParameters != null)
            {
                parameters.AddRange(designAsset.ReferenceNameOnlyParameters);
            }

            return parameters;
        }

        /// <summary>
        /// The asset must be an InstanceAsset or DesignAsset, which the caller's filter ensures,
        /// because anything that is not an InstanceAsset is read as a DesignAsset.
        /// </summary>
        private async Task HandlePopulationOfParameters(BaseAsset asset, Dictionary<string, Schema> schemaDict)
        {
            var parameters = new List<BaseParameter>();

            // parameters is required, reference_parameters & reference_name_only_parameters not required.
            var isInstanceAsset = asset is InstanceAsset;
            List<Parameter> parameterList = isInstanceAsset ? (asset as InstanceAsset).Parameters : (asset as DesignAsset).Parameters;
            List<ReferenceParameter> referenceParameterList = isInstanceAsset ? (asset as InstanceAsset).ReferenceParameters : (asset as DesignAsset).ReferenceParameters;
            List<ReferenceNameOnlyParameter> referenceNameOnlyParameterList = isInstanceAsset ? (asset as InstanceAsset).ReferenceNameOnlyParameters : (asset as DesignAsset).ReferenceNameOnlyParameters;

            if (parameterList != null && parameterList.Count > 0)
            {
                parameters.AddRange(parameterList);
            }

            if (referenceParameterList != null && referenceParameterList.Count > 0)
            {
                parameters.AddRange(referenceParameterList);
            }

            if (referenceNameOnlyParameterList != null && referenceNameOnlyParameterList.Count > 0)
            {
                parameters.AddRange(referenceNameOnlyParameterList);
            }

            await HandlePopulationOfParameters(parameters, schemaDict);
        }

        /// <summary>
        /// Parameters are populated one after another, each with the schema stored under its
        /// current ID, or with null when the dictionary has none.
        /// </summary>
        private async Task HandlePopulationOfParameters(List<BaseParameter> parameters, Dictionary<string, Schema> schemaDict)
        {
            var schemaUtil = serviceProvider.GetService<Converters.Utils.SchemaUtil>();
            foreach (BaseParameter parameter in parameters)
            {
                var schema = schemaDict.ContainsKey(parameter.SchemaId) ? schemaDict[parameter.SchemaId] : null;
                await schemaUtil.PopulateParameterAsync(parameter.SchemaId, parameter, schema, true);
            }
        }
    }
}
