/*
 * Turns asset records from the service into typed asset nodes, and turns locally changed nodes
 * back into sync requests. Each operation picks a per-type converter from the service provider,
 * using the response's type string or the node's runtime class, and then applies the fields all
 * assets share (id, revision, status, attributes) itself. ParseList first gathers the schema IDs
 * named by parameter components of instance and design assets and fetches them in one batch
 * through SchemaUtil, then parses each response in input order. AssetListToSyncRequest sorts nodes
 * by local status into insert, modify and remove lists, built on thread-pool tasks.
 */
using Autodesk.DataExchange.Converters.AssetConverters;
using Autodesk.DataExchange.Converters.ComponentConverters;
using Autodesk.DataExchange.Converters.Utils;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.DataExchange.Converters
{
    /// <summary>
    /// Every per-type converter, SchemaUtil and the parameter converters must be registered in the
    /// service provider; GetService yields null for a missing one, which then fails with a
    /// NullReferenceException at the call site.
    /// </summary>
    internal class AssetConverter : Converter
    {
        public AssetConverter(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #region  Private Methods

        /// <summary>
        /// Runs after a type converter has built the node. INSERT, MODIFY and REMOVE map to the
        /// server-side statuses Created, Modified and Deleted; any other operation leaves the
        /// status as the converter set it.
        /// </summary>
        private void SetNodeProperties(BaseAsset asset, AssetResponse assetInput)
        {
            asset.SetId(assetInput.Id);
            asset.SetRevision(assetInput.RevisionId);

            switch (assetInput.Operation)
            {
                case AssetResponseOperation.INSERT:
                    asset.SetStatus(Status.Created, true);
                    break;
                case AssetResponseOperation.MODIFY:
                    asset.SetStatus(Status.Modified, true);
                    break;
                case AssetResponseOperation.REMOVE:
                    asset.SetStatus(Status.Deleted, true);
                    break;
            }

            // Set attributes.
            var attributes = new Dictionary<string, string>();
            // Attributes and Data are read without null checks, and Dictionary.Add throws
            // ArgumentException if two attributes share a name.
            foreach (var attribute in assetInput.Attributes.Data)
            {
                attributes.Add(attribute.Name, attribute.Value);
            }
            // An empty attribute list leaves the node's existing attributes in place instead of
            // clearing them.
            if (attributes.Count > 0)
            {
                asset.SetAttributes(attributes);
            }
        }

        
        /// <summary>
        /// Applies the shared fields from a freshly parsed node onto an existing one. Instance and
        /// geometry assets take the new revision only when IsChanged is set; all other types take
        /// it every time. ObjectInfo and attributes are always replaced.
        /// </summary>
        private void UpdateNodeProperties(BaseAsset originalAsset, BaseAsset updateAsset)
        {
            if (originalAsset is InstanceAsset)
            {
                if ((originalAsset as InstanceAsset).IsChanged)
                {
                    originalAsset.SetRevision(updateAsset.Revision);
                }
            }
            else if (originalAsset is GeometryAsset)
            {
                if ((originalAsset as GeometryAsset).IsChanged)
                {
                    originalAsset.SetRevision(updateAsset.Revision);
                }
            }
            else
            {
                originalAsset.SetRevision(updateAsset.Revision);
            }

            originalAsset.ObjectInfo = updateAsset.ObjectInfo;

            // Unlike SetNodeProperties, this passes the update's attributes as they are, so an
            // empty set is applied too.
            originalAsset.SetAttributes(updateAsset.Attributes);
        }

        #endregion

        /// <summary>
        /// Creates a new Asset node from giving input. 
        /// </summary>
        public async Task<BaseAsset> Parse(AssetResponse assetInput)
        {
            BaseAsset assetNode;

            // The type string selects the converter. The instance, design and geometry converters
            // are awaited, while the binary, group and render-style ones return directly. An
            // unrecognised type yields a plain BaseAsset that carries only the shared fields set
            // below.
            switch (assetInput.Type)
            {
                case "autodesk.design:assets.instance-1.0.0":
                    assetNode = await this.GetService<InstanceAssetConverter>()
                        .Create(assetInput);
                    break;
                case "autodesk.design:assets.design-1.0.0":
                    assetNode = await this.GetService<DesignAssetConverter>()
                        .Create(assetInput);
                    break;
                case "autodesk.design:assets.binary-1.0.0":
                    assetNode = this.GetService<BinaryAssetConverter>().Create(assetInput);
                    break;
                case "autodesk.design:assets.geometry-1.0.0":
                    assetNode = await this.GetService<GeometryAssetConverter>()
                        .Create(assetInput);
                    break;
                case "autodesk.design:assets.group-1.0.0":
                    assetNode = this.GetService<GroupAssetConverter>().Create(assetInput);
                    break;
                case "autodesk.design:assets.renderstyle-1.0.0":
                    assetNode = this.GetService<RenderStyleAssetConverter>().Create(assetInput);
                    break;
                default:
                    assetNode = new BaseAsset();
                    break;
            }
            // This runs after the converter, so the response's id, revision and status, and its
            // attributes when non-empty, replace any values the converter set for them.
            SetNodeProperties(assetNode, assetInput);
            return assetNode;
        }

        /// <summary>
        /// Merges updateAsset into originalAsset in place, choosing the converter by the original's
        /// runtime type. The update is cast with as, so an update of another class reaches the
        /// converter as null. Types not listed here get only the shared-field merge.
        /// </summary>
        public void Update(BaseAsset originalAsset, BaseAsset updateAsset)
        {
            if (originalAsset is InstanceAsset)
            {
                this.GetService<InstanceAssetConverter>().Update(originalAsset as InstanceAsset,
                    updateAsset as InstanceAsset);
            }
            else if (originalAsset is DesignAsset)
            {
                this.GetService<DesignAssetConverter>().Update(originalAsset as DesignAsset,
                    updateAsset as DesignAsset);
            }
            else if (originalAsset is BinaryAsset)
            {
                this.GetService<BinaryAssetConverter>().Update(originalAsset as BinaryAsset,
                    updateAsset as BinaryAsset);
            }
            else if (originalAsset is GeometryAsset)
            {
                this.GetService<GeometryAssetConverter>().Update(originalAsset as GeometryAsset,
                    updateAsset as GeometryAsset);
            }
            else if (originalAsset is GroupAsset)
            {
                this.GetService<GroupAssetConverter>().Update(originalAsset as GroupAsset,
                    updateAsset as GroupAsset);
            }
            else if (originalAsset is RenderStyleAsset)
            {
                this.GetService<RenderStyleAssetConverter>().Update(originalAsset as RenderStyleAsset,
                    updateAsset as RenderStyleAsset);
            }

            // Shared fields are merged after the type-specific merge, so the IsChanged check reads
            // the original's state as the type converter left it.
            UpdateNodeProperties(originalAsset, updateAsset);
        }

        public async Task<List<BaseAsset>> ParseList(IEnumerable<AssetResponse> results,
            CancellationToken cancellationToken = default)
        {
            if (results == null)
            {
                throw new ArgumentNullException(nameof(results));
            }

            // The timing covers only the schema prefetch, not the parsing loop.
            Insights.Metrics.StartTracking($"{nameof(AssetConverter)}.PreFetchParameterSchemas");
            // Only instance and design assets are scanned for parameter schemas. Where is lazy, so
            // results is enumerated once by the prefetch and again by the loop below.
            var instanceAssets = results
                .Where(asset => asset.Type == "autodesk.design:assets.instance-1.0.0" || asset.Type == "autodesk.design:assets.design-1.0.0");

            // Pre-fetch and cache parameter schemas to avoid individual calls.
            await PrefetchParameterSchemasToCache(instanceAssets)
                .ConfigureAwait(continueOnCapturedContext: false);

            Insights.Metrics.StopTracking($"{nameof(AssetConverter)}.PreFetchParameterSchemas");
            var assetList = new List<BaseAsset>();
            // Assets are parsed one at a time in input order, so the returned list matches results
            // index for index.
            foreach (var asset in results)
            {
                // The token is checked only between assets; it does not cancel the prefetch or a
                // Parse already running.
                cancellationToken.ThrowIfCancellationRequested();
                var node = await Parse(asset);
                assetList.Add(node);
            }
            return assetList;
        }

        /// <summary>
        /// Builds the create request through the type converter and sets the type string, the same
        /// string Parse maps back to this class. BinaryAsset and any other unlisted type yield
        /// null.
        /// </summary>
        public SyncCreateAssetRequest GetCreateAssetRequest(BaseAsset asset)
        {
            SyncCreateAssetRequest request = null;

            if (asset is InstanceAsset)
            {
                request = this.GetService<InstanceAssetConverter>().ToCreateRequest(asset as InstanceAsset);
                request.Type = "autodesk.design:assets.instance-1.0.0";
            }
            else if (asset is DesignAsset)
            {
                request = this.GetService<DesignAssetConverter>().ToCreateRequest(asset as DesignAsset);
                request.Type = "autodesk.design:assets.design-1.0.0";
            }
            else if (asset is GeometryAsset)
            {
                request = this.GetService<GeometryAssetConverter>().ToCreateRequest(asset as GeometryAsset);
                request.Type = "autodesk.design:assets.geometry-1.0.0";
            }
            else if (asset is GroupAsset)
            {
                request = this.GetService<GroupAssetConverter>().ToCreateRequest(asset as GroupAsset);
                request.Type = "autodesk.design:assets.group-1.0.0";
            }
            else if (asset is RenderStyleAsset)
            {
                request = this.GetService<RenderStyleAssetConverter>().ToCreateRequest(asset as RenderStyleAsset);
                request.Type = "autodesk.design:assets.renderstyle-1.0.0";
            }

            return request;
        }

        /// <summary>
        /// Unlike create requests, no type string is set here. BinaryAsset and unlisted types yield
        /// null.
        /// </summary>
        public SyncUpdateAssetRequest GetUpdateAssetRequest(BaseAsset asset)
        {
            SyncUpdateAssetRequest request = null;

            if (asset is InstanceAsset)
            {
                request = this.GetService<InstanceAssetConverter>().ToUpdateRequest(asset as InstanceAsset);
            }
            else if (asset is DesignAsset)
            {
                request = this.GetService<DesignAssetConverter>().ToUpdateRequest(asset as DesignAsset);
            }
            else if (asset is GeometryAsset)
            {
                request = this.GetService<GeometryAssetConverter>().ToUpdateRequest(asset as GeometryAsset);
            }
            else if (asset is GroupAsset)
            {
                request = this.GetService<GroupAssetConverter>().ToUpdateRequest(asset as GroupAsset);
            }
            else if (asset is RenderStyleAsset)
            {
                request = this.GetService<RenderStyleAssetConverter>().ToUpdateRequest(asset as RenderStyleAsset);
            }

            return request;
        }

        /// <summary>
        /// BinaryAsset and unlisted types yield null.
        /// </summary>
        public SyncRemoveAssetRequest GetRemoveAssetRequest(BaseAsset asset)
        {
            SyncRemoveAssetRequest request = null;

            if (asset is InstanceAsset)
            {
                request = this.GetService<InstanceAssetConverter>().ToRemoveRequest(asset as InstanceAsset);
            }
            else if (asset is DesignAsset)
            {
                request = this.GetService<DesignAssetConverter>().ToRemoveRequest(asset as DesignAsset);
            }
            else if (asset is GeometryAsset)
            {
                request = this.GetService<GeometryAssetConverter>().ToRemoveRequest(asset as GeometryAsset);
            }
            else if (asset is GroupAsset)
            {
                request = this.GetService<GroupAssetConverter>().ToRemoveRequest(asset as GroupAsset);
            }
            else if (asset is RenderStyleAsset)
            {
                request = this.GetService<RenderStyleAssetConverter>().ToRemoveRequest(asset as RenderStyleAsset);
            }

            return request;
        }

        /// <summary>
        /// Sorts assets by local status: CreatedLocal goes to Insert, ModifiedLocal to Modify and
        /// DeletedLocal to Remove. Assets with any other status are left out, including the server
        /// statuses that SetNodeProperties sets.
        /// </summary>
        public async Task<SyncAssetRequest> AssetListToSyncRequest(List<BaseAsset> assetList)
        {
            var request = new SyncAssetRequest()
            {
                Insert = new List<SyncCreateAssetRequest>(),
                Modify = new List<SyncUpdateAssetRequest>(),
                Remove = new List<SyncRemoveAssetRequest>()
            };

            var insertAssetRequestTasks = new List<Task<SyncCreateAssetRequest>>();
            var updateAssetRequestTasks = new List<Task<SyncUpdateAssetRequest>>();
            var removeAssetRequestTasks = new List<Task<SyncRemoveAssetRequest>>();

            foreach (var asset in assetList)
            {
                switch (asset.Status)
                {
                    case Status.CreatedLocal:
                        // Each request is built on its own thread-pool task, so the type
                        // converters' To*Request methods may run at the same time. The foreach
                        // variable is fresh on each iteration, so each lambda captures its own
                        // asset.
                        insertAssetRequestTasks.Add(Task.Run(() => GetCreateAssetRequest(asset)));
                        break;
                    case Status.ModifiedLocal:
                        updateAssetRequestTasks.Add(Task.Run(() => GetUpdateAssetRequest(asset)));
                        break;
                    case Status.DeletedLocal:
                        removeAssetRequestTasks.Add(Task.Run(() => GetRemoveAssetRequest(asset)));
                        break;
                }
            }

            // WhenAll returns results in the order the tasks were added, so each list follows
            // assetList order, and a null from an unlisted type stays in the list as a null entry.
            // An exception from any task is rethrown here.
            var insertRequests = await Task.WhenAll(insertAssetRequestTasks);
            request.Insert = insertRequests.ToList();

            var updateRequests = await Task.WhenAll(updateAssetRequestTasks);
            request.Modify = updateRequests.ToList();

            var removeRequests = await Task.WhenAll(removeAssetRequestTasks);
            request.Remove = removeRequests.ToList();

            return request;
        }


        /// <summary>
        /// Gathers IDs from three kinds of parameter component across all given assets into a
        /// HashSet, so an ID shared by many assets is requested only once. It then makes a single
        /// GetSchemasAsync call, which runs even when the set is empty.
        /// </summary>
        private async Task PrefetchParameterSchemasToCache(IEnumerable<AssetResponse> assetsWithParams)
        {
            var allSchemaIdsToFetch = new HashSet<string>();

            foreach (var asset in assetsWithParams)
            {
                // Collect schema IDs from regular parameters.
                var parameterSchemaIds = GetSchemaIdsFromParameters(asset);
                if (parameterSchemaIds != null && parameterSchemaIds.Any())
                {
                    allSchemaIdsToFetch.UnionWith(parameterSchemaIds);
                }

                // Collect schema IDs from reference parameters.
                var referenceParameterSchemaIds = GetSchemaIdsFromReferenceParameters(asset);
                if (referenceParameterSchemaIds != null && referenceParameterSchemaIds.Any())
                {
                    allSchemaIdsToFetch.UnionWith(referenceParameterSchemaIds);
                }

                // Collect schema IDs from reference name-only parameters.
                var nameOnlySchemaIds = GetSchemaIdsFromReferenceNameOnlyParameters(asset);
                if (nameOnlySchemaIds != null && nameOnlySchemaIds.Any())
                {
                    allSchemaIdsToFetch.UnionWith(nameOnlySchemaIds);
                }
            }

            // Pre-fetch and cache all discovered schemas.
            await GetService<SchemaUtil>().GetSchemasAsync(allSchemaIdsToFetch)
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Looks up the parameter component under components.data.insert; a null anywhere along
        /// that chain yields an empty list.
        /// </summary>
        private List<string> GetSchemaIdsFromParameters(AssetResponse asset)
        {
            var allSchemaIds = new List<string>();

            // Handle inline parameters.
            var components = asset.Components;
            var componentsData = components?.Data;
            var inserts = componentsData?.Insert;

            if (inserts != null && inserts.ContainsKey("autodesk.design:components.parameter-1.0.0"))
            {
                // If the entry is not a JObject, as yields null and Properties() throws.
                var parameters = inserts["autodesk.design:components.parameter-1.0.0"] as JObject;
                foreach (var param in parameters.Properties())
                {
                    // Each parameter is wrapped as a one-property object such as { name: value },
                    // so the converter handles one parameter at a time. A single parameter may add
                    // several IDs.
                    var paramObj = new JObject(param);
                    var schemaIds = GetService<ParameterConverter>().GetSchemaIdsFromParameterComponent(paramObj);
                    if (schemaIds != null)
                    {
                        allSchemaIds.AddRange(schemaIds);
                    }
                }
            }

            return allSchemaIds;
        }

        /// <summary>
        /// Same lookup as for regular parameters, but each reference parameter adds at most one ID.
        /// Nulls are skipped, and duplicates are kept for the caller's HashSet to remove.
        /// </summary>
        private List<string> GetSchemaIdsFromReferenceParameters(AssetResponse asset)
        {
            var allSchemaIds = new List<string>();

            var components = asset.Components;
            var componentsData = components?.Data;
            var inserts = componentsData?.Insert;

            if (inserts != null && inserts.ContainsKey("autodesk.design:components.referenceParameter-1.0.0"))
            {
                var referenceParameters = inserts["autodesk.design:components.referenceParameter-1.0.0"] as JObject;
                foreach (var param in referenceParameters.Properties())
                {
                    var refParamObj = new JObject(param);
                    var schemaId = GetService<ReferenceParameterConverter>().GetSchemaIdFromReferenceParameter(refParamObj);
                    if (schemaId != null)
                    {
                        allSchemaIds.Add(schemaId);
                    }
                }
            }

            return allSchemaIds;
        }

        /// <summary>
        /// Same pattern for name-only reference parameters: at most one ID per parameter, and null
        /// IDs are skipped.
        /// </summary>
        private List<string> GetSchemaIdsFromReferenceNameOnlyParameters(AssetResponse asset)
        {
            var allSchemaIds = new List<string>();

            var components = asset.Components;
            var componentsData = components?.Data;
            var inserts = componentsData?.Insert;

            if (inserts != null && inserts.ContainsKey("autodesk.design:components.referenceNameOnlyParameter-1.0.0"))
            {
                var nameOnlyParameters = inserts["autodesk.design:components.referenceNameOnlyParameter-1.0.0"] as JObject;
                foreach (var param in nameOnlyParameters.Properties())
                {
                    var nameOnlyParamObj = new JObject(param);
                    var schemaId = GetService<ReferenceNameOnlyParameterConverter>().GetSchemaIdFromReferenceNameOnlyParameter(nameOnlyParamObj);
                    if (schemaId != null)
                    {
                        allSchemaIds.Add(schemaId);
                    }
                }
            }

            return allSchemaIds;
        }
    }
}
