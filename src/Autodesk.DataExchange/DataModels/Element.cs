namespace Autodesk.DataExchange.DataModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Autodesk.DataExchange.Converters.Utils;
    using Autodesk.DataExchange.Core.Enums;
    using Autodesk.DataExchange.Exceptions;
    using Autodesk.DataExchange.Interface;
    using Autodesk.DataExchange.Models.Components;
    using Autodesk.DataExchange.SchemaObjects.Assets;
    using Autodesk.DataExchange.SchemaObjects.Components;
    using Autodesk.DataExchange.SchemaObjects.Relationships;
    using Autodesk.DataExchange.SchemaObjects.Units;
    using Microsoft.Extensions.DependencyInjection;
    using Status = SchemaObjects.Assets.Status;
    /// <summary>
    /// This class represents the design element.
    /// </summary>
    public class Element : IElement
    {
        /// <summary>
        /// Sentinel meaning "not resolved yet". Category, family and type are looked up lazily and
        /// then cached. A real name equal to "&lt;default&gt;" would be looked up again on every
        /// read.
        /// </summary>
        private const string default_STRING_VALUE = "<default>";
        private string category = default_STRING_VALUE;
        private string family = default_STRING_VALUE;
        private string type = default_STRING_VALUE;
        private GroupAsset typeNode;
        private GroupAsset familyNode;
        private GroupAsset categoryNode;

        internal InstanceAsset asset;
        internal SchemaUtil SchemaUtil;
        IServiceProvider serviceProvider;
        private ParameterUtilites parameterUtilites;

        /// <summary>
        /// SchemaUtil stays null when no service provider is given, and parameter creation then
        /// receives a null SchemaUtil.
        /// </summary>
        internal Element(IServiceProvider serviceProvider, InstanceAsset asset)
        {
            this.serviceProvider = serviceProvider;
            this.asset = asset;
            SchemaUtil = GetService<SchemaUtil>();
            parameterUtilites = new ParameterUtilites();
        }

        /// <summary>
        /// Gets the instance ID.
        /// </summary>
        public string Id
        {
            get { return asset.ObjectInfo.SourceId; }
        }

        /// <summary>
        /// Gets or sets the Element's name that was exported from provider.
        /// </summary>
        /// <exception cref="SchemaException"></exception>
        /// <returns>The name of the Element. If name does not exist(), it will be an empty string.</returns>
        public string Name
        {
            get { return asset.ObjectInfo.Name; }
            set
            {
                // ObjectInfo is created on first write, so a name can be set on an asset that has
                // none.
                if (asset.ObjectInfo == null)
                {
                    asset.ObjectInfo = new SchemaObjects.Components.Component();
                }
                asset.ObjectInfo.Name = value;
                // A CreatedLocal asset keeps that status. Any other asset becomes ModifiedLocal.
                UpdateAssetLocalStatus(Status.ModifiedLocal);
            }
        }

        // Internal properties and methods that are not exposed to the library users.
        internal InstanceAsset Asset
        {
            get { return asset; }
        }

        /// <summary>
        /// Gets the status of Element and checks to see whether its modified or not for external use.
        /// </summary>
        /// <param name="newerRevisions">A collection of modified revision IDs.</param>
        /// <exception cref="ArgumentNullException" />
        /// <returns>The status of the element.</returns>
        internal Status GetStatus(IEnumerable<string> newerRevisions)
        {
            // Instance changes take priority. Design changes are checked only when the instance
            // reports NoChange.
            if (newerRevisions == null)
            {
                throw new ArgumentNullException(nameof(newerRevisions), "NewerRevisions cannot be null.");
            }
            Status instanceStatus = CheckForInstanceChanges(newerRevisions);
            if (instanceStatus != Status.NoChange)
            {
                return instanceStatus;
            }
            return CheckForDesignChanges(newerRevisions);
        }

        /// <summary>
        /// Gets the type of modification(s) of the element.
        /// </summary>
        /// <param name="newerRevisions"></param>
        /// <returns>The ElementModifications type of the element.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public ElementModifications GetElementModifications(IEnumerable<string> newerRevisions)
        {
            if (newerRevisions == null)
            {
                throw new ArgumentNullException(nameof(newerRevisions), "NewerRevisions cannot be null.");
            }
            // Created is the starting flag. It is kept only when neither check returns Modified.
            ElementModifications modificationType = ElementModifications.Created;
            if (CheckForInstanceChanges(newerRevisions) == Status.Modified)
            {
                modificationType |= ElementModifications.InstanceModified;
            }
            if (CheckForDesignChanges(newerRevisions) == Status.Modified)
            {
                modificationType |= ElementModifications.DesignModified;
            }
            // Created is cleared once a modification flag is set. With both checks Modified the
            // result is InstanceModified | DesignModified, without Created.
            if (modificationType != ElementModifications.Created)
            {
                modificationType &= ~(ElementModifications.Created);
            }
            return modificationType;
        }

        /// <summary>
        /// Returns the asset's own status when it is Deleted, has no DesignAsset parent, or has its
        /// revision in newerRevisions. Otherwise it returns NoChange. The parent checks below only
        /// log warnings and never change the result.
        /// </summary>
        private Status CheckForInstanceChanges(IEnumerable<string> newerRevisions)
        {
            if (asset.Status == Status.Deleted)
                return asset.Status;
            DesignAsset? parentDesignAsset = asset.GetParentByType<DesignAsset>().FirstOrDefault();
            if (parentDesignAsset == null)
            {
                Logging.logger?.Warning(
                    $"Warning: Non-deleted InstanceAsset without a Parent. Id: {asset.Id}",
                    nameof(CheckForInstanceChanges));
                return asset.Status;
            }
            if (parentDesignAsset.ObjectInfo == null)
            {
                Logging.logger?.Warning(
                    $"Warning: ObjectInfo is null Parent. Id: {parentDesignAsset.Id}",
                    nameof(CheckForInstanceChanges));
            }
            // Also reached when ObjectInfo is null, because null never equals the expected name.
            if (parentDesignAsset.ObjectInfo?.Name != "TopLevelAssembly")
            {
                Logging.logger?.Warning(
                    $"Warning: Unsupported Parent. Id: {parentDesignAsset.Id}",
                    nameof(CheckForInstanceChanges));
            }
            if (newerRevisions.Contains(asset.Revision))
            {
                return asset.Status;
            }
            return Status.NoChange;
        }
        /// <summary>
        /// Checks run in priority order: the type node with its design asset, then direct geometry,
        /// then render styles on that geometry, then the first saved view. The first hit returns
        /// Modified.
        /// </summary>
        private Status CheckForDesignChanges(IEnumerable<string> newerRevisions)
        {
            // Check if Type Node is modified
            var typenode = GetTypeNode();
            if (typenode != null)
            {
                // Both the type node and its first child DesignAsset must be in newerRevisions. A
                // newer type node on its own does not count.
                if (newerRevisions.Contains(typenode.Revision))
                {
                    var designAsset = typenode.GetChildrenByType<DesignAsset>()?.FirstOrDefault();
                    if (designAsset != null)
                    {
                        if (newerRevisions.Contains(designAsset.Revision))
                        {
                            return Status.Modified;
                        }
                    }
                }
            }

            var geometryAssets = GetGeometryAssets();
            if (geometryAssets != null && geometryAssets.Any())
            {
                // Render styles are checked only when no geometry revision is newer.
                if (geometryAssets.FirstOrDefault(g => newerRevisions.Contains(g.Revision)) != null)
                {
                    return Status.Modified;
                }
                else
                {
                    foreach (var geometry in geometryAssets)
                    {
                        var renderStyleAssets = GetRenderStyleAssetsByGeometryAsset(geometry);
                        if (renderStyleAssets != null && renderStyleAssets.Any())
                        {
                            if (renderStyleAssets.FirstOrDefault(r => newerRevisions.Contains(r.Revision)) != null)
                            {
                                return Status.Modified;
                            }
                        }
                    }
                }
            }

            // SavedViews topology is the lowest priority for triggering change notifications
            var savedViews = Asset.ChildNodes.Where(nodeRel => nodeRel.Relationship is ReferenceRelationship
                    && (((ReferenceRelationship)nodeRel.Relationship).ModelStructure?.Value ?? false))
                .Select(item => item.Node).OfType<DesignAsset>();
            // Only the first saved view is compared.
            var singleSavedView = savedViews.FirstOrDefault();
            if (singleSavedView != null)
            {
                if (newerRevisions.Contains(singleSavedView.Revision))
                {
                    if (newerRevisions.Contains(singleSavedView.Revision))
                    {
                        return Status.Modified;
                    }
                }
            }

            return Status.NoChange;
        }

        /// <summary>
        /// Gets if Element has geometry.
        /// It'll return true if it has geometry(excludes subcomponents), otherwise false.
        /// If it's a subcomponent, it'll always return false
        /// </summary>
        public bool HasGeometry
        {
            get
            {
                // Check if Element is a subcomponent or not
                var geometryAssets = GetGeometryAssets();
                // A null result (no model-structure DesignAsset) counts as no geometry.
                if (geometryAssets != null && geometryAssets.Any())
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Get the child Elements
        /// </summary>
        /// <returns>The child elements. Null, if no child elements exists</returns>
        public IEnumerable<Element> GetChildElements()
        {
            // Never returns null. Without a model-structure reference the result is an empty
            // sequence. Each enumeration builds new Element wrappers, so their cached names are
            // not shared.
            return Asset.ChildNodes
                .Where(nodeRel => nodeRel.Relationship is ReferenceRelationship && (((ReferenceRelationship)nodeRel.Relationship).ModelStructure?.Value ?? false))
                .Select(item => item.Node).OfType<DesignAsset>()
                .SelectMany(da => da.GetChildrenByType<InstanceAsset>())
                .Select(ia => new Element(serviceProvider, ia));
        }

        /// <summary>
        /// Same as GetChildElements, but skips any DesignAsset that does not have exactly one
        /// InstanceAsset parent.
        /// </summary>
        internal IEnumerable<Element> GetNonSharedChildElements()
        {
            return Asset.ChildNodes
                .Where(nodeRel => nodeRel.Relationship is ReferenceRelationship && (((ReferenceRelationship)nodeRel.Relationship).ModelStructure?.Value ?? false))
                .Select(item => item.Node).OfType<DesignAsset>()
                .Where(item => item.Parent.OfType<InstanceAsset>().Count() == 1)
                .SelectMany(da => da.GetChildrenByType<InstanceAsset>())
                .Select(ia => new Element(serviceProvider, ia));
        }

        /// <summary>
        /// This function returns the direct GeometryAssets that are contained within the Element.
        /// </summary>
        /// <returns>A collection of GeometryAssets. Null, if no GeometryAssets exist.</returns>
        private IEnumerable<GeometryAsset>? GetGeometryAssets()
        {
            // Only the first model-structure DesignAsset is considered.
            var designAsset = Asset.ChildNodes.Where(nodeRel => nodeRel.Relationship is ReferenceRelationship
                    && (((ReferenceRelationship)nodeRel.Relationship).ModelStructure?.Value ?? false))
                    .Select(item => item.Node).OfType<DesignAsset>()
                    .FirstOrDefault();
            if (designAsset != null)
            {
                // Geometry with more than one parent is excluded, so only geometry held by this
                // design alone counts.
                return designAsset.ChildNodes.Where(nodeRel => nodeRel.Relationship is ContainmentRelationship)
                    .Select(item => item.Node).OfType<GeometryAsset>()
                    .Where(asset => asset.Parent.Count == 1);
            }
            else
                return null;
        }

        /// <summary>
        /// This function returns all the RenderStyleAssets that are affiliated with geometryAsset.
        /// </summary>
        /// <param name="geomAsset">Get appearance assets for geomAsset.</param>
        /// <returns>A collection of AppearanceAssets. Null, if no AppearanceAssets exist.</returns>
        private static IEnumerable<RenderStyleAsset> GetRenderStyleAssetsByGeometryAsset(GeometryAsset geomAsset)
        {
            // Never null. The result is empty when the geometry has no single-parent render
            // styles.
            return geomAsset.ChildNodes.Where(nodeRel => nodeRel.Relationship is ReferenceRelationship)
                     .Select(item => item.Node).OfType<RenderStyleAsset>()
                     .Where(asset => asset.Parent.Count == 1);
        }

        /// <summary>
        /// Gets the category of this instance.
        /// </summary>
        /// <exception cref="SchemaException"></exception>
        /// <returns>The category of the Element. If category does not exist(), it will be a null.</returns>
        public string Category
        {
            get
            {
                // When no category node exists, null is cached. Null differs from the sentinel, so
                // the lookup is not repeated.
                if (category == default_STRING_VALUE)
                {
                    // First validate if category node is present.
                    GroupAsset? categoryNode = GetCategoryNode();
                    category = categoryNode?.ObjectInfo?.Name;
                }
                return category;
            }
        }

        /// <summary>
        /// Gets the family of the Element.
        /// </summary>
        /// <exception cref="SchemaException"></exception>
        /// <returns>The Element Family. If family does not exist(), it will be an empty string.</returns>
        public string Family
        {
            get
            {
                if (family == default_STRING_VALUE)
                {
                    // Find Group Asset with Description "Family"
                    GroupAsset? familyNode = GetFamilyNode();
                    if (familyNode != null)
                    {
                        family = familyNode.ObjectInfo.Name;
                    }
                    else
                    {
                        // A missing family is marked by an empty string rather than null, so the
                        // lookup is not repeated.
                        family = string.Empty;
                    }
                }
                return family;
            }
        }

        /// <summary>
        /// Gets the element Type.
        /// </summary>
        /// <exception cref="SchemaException"></exception>
        /// <returns>The type of the Element. If type does not exist(), it will be an empty string.</returns>
        public string Type
        {
            get
            {
                if (type == default_STRING_VALUE)
                {
                    // First validate if type node is present.
                    GroupAsset? typeNode = GetTypeNode();
                    if (typeNode != null)
                    {
                        type = typeNode.ObjectInfo.Name;
                    }
                    else
                    {
                        type = string.Empty;
                    }
                }
                return type;
            }
        }

        /// <summary>
        /// Gets the design info of this instance.
        /// </summary>
        /// <exception cref="SchemaException"></exception>
        /// <returns>The Design where this instance belongs to</returns>
        public IDesign Design
        {
            get
            {
                // Design receives null when no model-structure DesignAsset exists.
                return new Design(Asset.ChildNodes.Where(nodeRel => nodeRel.Relationship is ReferenceRelationship
                        && (((ReferenceRelationship)nodeRel.Relationship).ModelStructure?.Value ?? false))
                        .Select(item => item.Node).OfType<DesignAsset>().FirstOrDefault());
            }
        }

        /// <summary>
        /// Get the instance parameters
        /// </summary>
        public IEnumerable<IParameter> InstanceParameters
        {
            get
            {
                return parameterUtilites.GetCombinedParameters(asset);
            }
        }

        /// <summary>
        /// Get the type parameters
        /// </summary>
        public IEnumerable<IParameter> TypeParameters
        {
            get
            {
                // Follows the Type reference, not ModelStructure. Because of "as DesignAsset", a
                // first match of another node type also yields an empty result.
                DesignAsset? designAsset = asset.ChildNodes.Where(nodeRel => nodeRel.Relationship is ReferenceRelationship
                        && (((ReferenceRelationship)nodeRel.Relationship).Type?.Value ?? false))
                        .Select(item => item.Node).FirstOrDefault() as DesignAsset;
                if (designAsset is null)
                {
                    return Enumerable.Empty<IParameter>();
                }
                return parameterUtilites.GetCombinedParameters(designAsset);
            }
        }

        internal void AddComponent(string typeId, object component)
        {
            asset.AddComponent(typeId, component);
        }

        internal void UpdateComponent(string typeId, object component)
        {
            // Only an existing component is replaced, written through AddComponent. A typeId that
            // is not present throws rather than being added.
            if (GetComponent(typeId) != null)
            {
                asset.AddComponent(typeId, component);
                if(asset.Status != Status.CreatedLocal)
                {
                    asset.SetStatus(Status.ModifiedLocal, isCloudUpdate: false);
                }
            }
            else
            {
                throw new ArgumentException("Component not found");
            }
        }

        internal object GetComponent(string typeId)
        {
            if (asset.Components == null)
            {
                return null;
            }
            if (asset.Components.ContainsKey(typeId))
            {
                return asset.Components[typeId];
            }
            return null;
        }

        internal Dictionary<string, object> GetComponents()
        {
            // Returns the asset's own dictionary. Edits made through it do not change the asset
            // status.
            return asset.Components;
        }


        /// <summary>
        /// Creates a new instance parameter on this element.
        /// </summary>
        /// <param name="parameterDefinition">The parameter definition to create.</param>
        /// <returns>The parameter that was created</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="ForgePreprocessingException"></exception>
        /// <exception cref="ForgeFormatException"></exception>
        /// <exception cref="SchemaReadingException"></exception>
        public async Task<IParameter> CreateInstanceParameterAsync(IParameter parameterDefinition)
        {
            var parameterGenerator = new ParameterCreator(SchemaUtil);
            // Any schema produced while creating the parameter is forwarded to the asset.
            parameterGenerator.AddSchema += AddSchema;
            var parameter = await parameterGenerator.CreateParameterAsync(parameterDefinition);

            // Initialize Parameters list if it doesn't exist
            if (asset.Parameters == null)
            {
                asset.Parameters = new System.Collections.Generic.List<SchemaObjects.Components.Parameter>();
            }

            // Throws ArgumentException when a custom parameter's name is already on the element.
            AddParameter(parameter);

            // Only Created or Modified move to ModifiedLocal. Unlike UpdateAssetLocalStatus, other
            // statuses such as Deleted are left as they are.
            if (asset.Status is Status.Created or Status.Modified)
            {
                asset.SetStatus(Status.ModifiedLocal, isCloudUpdate: false);
            }

            return parameterUtilites.GetParameter(parameter);
        }

        /// <summary>
        /// Creates a collection of new instance parameters on this element.
        /// </summary>
        /// <param name="parameterDefinitions">The collection of parameter definitions to create</param>
        /// <returns>The collection of parameters that were created, in the order as parameters were specified in <paramref name="parameterDefinitions"/>.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="ForgePreprocessingException"></exception>
        /// <exception cref="ForgeFormatException"></exception>
        /// <exception cref="SchemaReadingException"></exception>
        public async Task<IEnumerable<IParameter>> CreateInstanceParametersAsync(IEnumerable<IParameter> parameterDefinitions)
        {
            if (parameterDefinitions == null)
            {
                throw new ArgumentNullException(nameof(parameterDefinitions), "Parameter definitions cannot be null.");
            }
            // Any() enumerates the sequence here and the loop enumerates it again, so a lazy
            // sequence runs twice.
            if (!parameterDefinitions.Any())
            {
                return Enumerable.Empty<IParameter>();
            }
            // Names are validated before anything is created, so a name clash leaves the element
            // unchanged. A failure inside the loop leaves the parameters added before it in place.
            try
            {
                // Validate that no duplicate parameter names exist between existing parameters and new ones
                ValidateParameterDefinitions(parameterDefinitions);

                var parameterGenerator = new ParameterCreator(SchemaUtil);
                parameterGenerator.AddSchema += AddSchema;

                var results = new List<IParameter>();
                foreach (var parameterDefinition in parameterDefinitions)
                {
                    var parameter = await parameterGenerator.CreateParameterAsync(parameterDefinition)
                        .ConfigureAwait(false);

                    // Initialize Parameters list if it doesn't exist
                    if (asset.Parameters == null)
                    {
                        asset.Parameters = new System.Collections.Generic.List<SchemaObjects.Components.Parameter>();
                    }

                    AddParameter(parameter);

                    results.Add(parameterUtilites.GetParameter(parameter));
                }

                //update asset status to modified
                if (asset.Status is Status.Created or Status.Modified)
                {
                    // The status changes once, after the whole batch, and only when every
                    // parameter was added.
                    asset.SetStatus(Status.ModifiedLocal, isCloudUpdate: false);
                }
                return results; 
            }
            catch (Exception ex)
            {
                Logging.logger?.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Validates that no parameters already exist
        /// </summary>
        private void ValidateParameterDefinitions(IEnumerable<IParameter> parameters)
        {
            // Get names of existing parameters
            var existingNames = asset.Parameters
                ?.Where(p => p?.Name != null)
                .Select(p => p.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase) ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Track duplicates within the new parameters
            var newParameterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Comparison is case-insensitive: "Width" and "width" clash here. AddParameter
            // compares names case-sensitively.
            var duplicatesInNew = new List<string>();
            var conflictsWithExisting = new List<string>();

            foreach (var param in parameters)
            {
                // Null or empty names are skipped, so they never count as duplicates or conflicts.
                if (!string.IsNullOrEmpty(param?.Name))
                {
                    // Check for duplicates within new parameters
                    if (!newParameterNames.Add(param.Name))
                    {
                        duplicatesInNew.Add(param.Name);
                    }

                    // Check for conflicts with existing parameters
                    if (existingNames.Contains(param.Name))
                    {
                        conflictsWithExisting.Add(param.Name);
                    }
                }
            }

            // Duplicates are reported before conflicts, so with both present only the duplicate
            // error is thrown. Distinct keeps a name given three times, which is added to the list
            // twice, from being listed twice.
            if (duplicatesInNew.Any())
            {
                throw new ArgumentException(
                    $"Duplicate parameter names found: {string.Join(", ", duplicatesInNew.Distinct())}");
            }

            if (conflictsWithExisting.Any())
            {
                throw new ArgumentException(
                    $"Element already has parameters with these names: {string.Join(", ", conflictsWithExisting)}");
            }
        }

        /// <summary>
        /// Updates multiple instance parameter values.
        /// Only parameters with valid schema IDs will be updated.
        /// </summary>
        /// <param name="parameterUpdates">Dictionary of schemaId (key) to primitive value (value)</param>
        /// <returns>Collection of updated parameters</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public IEnumerable<IParameter> UpdateInstanceParameters(IDictionary<string, ParameterDataType> parameterUpdates)
        {
            // Empty or unknown schema ids and values that fail validation are skipped silently.
            // Only InvalidCastException is logged and skipped; any other exception is logged and
            // rethrown.
            if (parameterUpdates == null)
            {
                throw new ArgumentNullException(nameof(parameterUpdates), "Parameter updates cannot be null.");
            }
            if (!parameterUpdates.Any())
            {
                return Enumerable.Empty<IParameter>();
            }

            // No parameters to update
            if (asset.Parameters == null)
            {
                return Enumerable.Empty<IParameter>();
            }

            try
            {
                var updatedParameters = new List<IParameter>();
                bool statusUpdateNeeded = false;

                foreach (var update in parameterUpdates)
                {
                    string schemaId = update.Key;
                    ParameterDataType primitiveValue = update.Value;

                    // Only process if schemaId has proper format
                    if (string.IsNullOrEmpty(schemaId))
                        continue;

                    // Find the parameter
                    var existingParameter = asset.Parameters.Find(parameter =>
                        parameter?.SchemaId == schemaId);

                    // Find returns the first parameter with this schema id. Later parameters with
                    // the same id are left unchanged.
                    if (existingParameter != null)
                    {
                        try
                        {
                            if (parameterUtilites.IsValidParameterValue(existingParameter.Type, primitiveValue))
                            {
                                // Update the parameter value
                                existingParameter.ParameterValue = primitiveValue.Value;

                                updatedParameters.Add(parameterUtilites.GetParameter(existingParameter));

                                // Only update status once if needed
                                if (!statusUpdateNeeded && asset.Status != Status.CreatedLocal)
                                {
                                    // The flag limits SetStatus to one call per batch. A
                                    // CreatedLocal asset is never changed.
                                    asset.SetStatus(Status.ModifiedLocal, isCloudUpdate: false);
                                    statusUpdateNeeded = true;
                                }
                            }
                        }
                        catch (InvalidCastException ex)
                        {
                            // Log and skip invalid updates
                            Logging.logger?.Warning($"Skipping parameter '{schemaId}' with invalid value: {ex.Message}",
                                nameof(UpdateInstanceParameters));
                        }
                    }
                }

                return updatedParameters;
            }
            catch (Exception ex)
            {
                Logging.logger?.Error($"Update Parameters exception: {ex.Message}", nameof(UpdateInstanceParameters));
                throw;
            }
        }

        /// <summary>
        /// Deletes multiple instance parameters from this element.
        /// If a schema ID with proper format is not found, it is ignored.
        /// </summary>
        /// <param name="schemaIds">Collection of schema IDs to delete</param>
        /// <returns>The count of successfully deleted parameters</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public int DeleteInstanceParameters(IEnumerable<string> schemaIds)
        {
            if (schemaIds == null)
            {
                throw new ArgumentNullException(nameof(schemaIds), "Schema IDs cannot be null.");
            }
            // Any() plus the loop enumerate schemaIds twice.
            if (!schemaIds.Any())
            {
                return 0;
            }

            // No parameters to delete
            if (asset.Parameters == null)
            {
                return 0;
            }

            try
            {
                int deletedCount = 0;
                bool statusUpdateNeeded = false;

                foreach (string schemaId in schemaIds)
                {
                    // Only process if schemaId has proper format
                    if (string.IsNullOrEmpty(schemaId))
                        continue;

                    // Find the parameter by schema ID
                    var parameterToRemove = asset.Parameters.Find(parameter =>
                        parameter?.SchemaId == schemaId);

                    // Each id removes at most one parameter. ["a", "a"] removes two parameters
                    // when two share schema id "a".
                    if (parameterToRemove != null)
                    {
                        // Remove the parameter
                        asset.Parameters.Remove(parameterToRemove);
                        deletedCount++;

                        // Only update status once if needed
                        if (!statusUpdateNeeded && asset.Status != Status.CreatedLocal)
                        {
                            asset.SetStatus(Status.ModifiedLocal, isCloudUpdate: false);
                            statusUpdateNeeded = true;
                        }
                    }
                    // Else: Schema ID is not found - ignore it as per requirements
                }

                return deletedCount;
            }
            catch (Exception ex)
            {
                Logging.logger?.Error($"Delete Parameters exception: {ex.Message}", nameof(DeleteInstanceParameters));
                throw;
            }
        }

        /// <summary>
        /// Adds a parameter to the element.
        /// </summary>
        /// <param name="parameter">The parameter to add.</param>
        private void AddParameter(SchemaObjects.Components.Parameter parameter)
        {
            // A null parameter or a missing list is ignored without error. Callers create the list
            // first.
            if (asset.Parameters == null || parameter == null)
            {
                return;
            }

            // Only custom parameters are checked for a name clash, and the check is
            // case-sensitive. Other parameters are added even when the name already exists.
            if (!parameter.IsCustomParameter)
            {
                asset.Parameters.Add(parameter);
            }
            else
            {
                // Custom parameter: check other parameters with the same name.
                var existingParameter = asset.Parameters.Find(p => p.Name == parameter.Name);
                if (existingParameter == null)
                {
                    asset.Parameters.Add(parameter);
                }
                else
                {
                    throw new ArgumentException($"Parameter with name '{parameter.Name}' already exists in the element.");
                }
            }

        }

        /// <summary>
        /// Gets an instance parameter by its name.
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns>An <see cref="IParameter"/> instance if found, otherwise null.</returns>
        public IParameter FindInstanceParameter(string parameterName)
        {
            // An empty name also throws ArgumentNullException, not only null.
            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException(nameof(parameterName), "parameterName cannot be null or empty.");
            }
            // Find the parameter in the list of parameters
            var parameter = parameterUtilites.FindParameter(asset.Parameters, parameterName);
            if (parameter != null)
            {
                return parameterUtilites.GetParameter(parameter);
            }
            return null;
        }

        private void AddSchema(Schemas.Models.Schema schema)
        {
            // Schemas are forwarded only when the asset has a handler attached. Otherwise they are
            // dropped.
            if (asset.AddSchema != null && schema != null)
            {
                asset.AddSchema(schema);
            }
        }

        /// <summary>
        /// Prefers the Type reference and falls back to the first model-structure DesignAsset.
        /// Returns null when neither exists.
        /// </summary>
        internal DesignAsset GetDesignAsset()
        {
            // Try to get from type node first
            DesignAsset? designAsset = asset.ChildNodes.Where(nodeRel => nodeRel.Relationship is ReferenceRelationship
                    && (((ReferenceRelationship)nodeRel.Relationship).Type?.Value ?? false))
                    .Select(item => item.Node).FirstOrDefault() as DesignAsset;

            if (designAsset == null)
            {
                // Try to get from model structure
                designAsset = asset.ChildNodes.Where(nodeRel => nodeRel.Relationship is ReferenceRelationship
                    && (((ReferenceRelationship)nodeRel.Relationship).ModelStructure?.Value ?? false))
                    .Select(item => item.Node).OfType<DesignAsset>().FirstOrDefault();
            }
            return designAsset;
        }

        /// <summary>
        /// Gets or sets the transformation components that describe how elements are positioned 
        /// and oriented to construct a design. Whenever a data provider does not offer sufficient 
        /// information to derive an element transformation, Translator may provide one after 
        /// analyzing an element source geometry. Elements are the building blocks of a design 
        /// that can't themselves be subdivided. Doors, windows, apartment layouts, bolts, and 
        /// nuts are examples of elements.
        /// </summary>
        /// <value>
        /// The transformation data that describes spatial orientation and positioning of the element,
        /// including origin point, scaling transformations, and projection vectors.
        /// </value>
        /// <remarks>
        /// This property surfaces the transformation values that relate to an element to any connected design,
        /// ensuring proper spatial relationships are maintained throughout the data exchange process.
        /// </remarks>
        public Models.Components.Transformation Transformation
        {
            get
            {
                return new Models.Components.Transformation(Asset.Transformation);
            }
            set
            {
                // Stores the wrapped schema object itself. The getter builds a new wrapper on each
                // read.
                Asset.Transformation = value._transformationSchema;
                UpdateAssetLocalStatus(Status.ModifiedLocal);
            }
        }

        /// <summary>
        /// Gets or sets the length unit for the Element.
        /// </summary>
        public Unit LengthUnit
        {
            get
            {
                return Asset.LengthUnit;
            }
            set
            {
                Asset.LengthUnit = value;
                UpdateAssetLocalStatus(Status.ModifiedLocal);
            }
        }

        /// <summary>
        /// Gets or sets the display length unit for the Element.
        /// </summary>
        public Unit DisplayLengthUnit
        {
            get
            {
                return Asset.DisplayLengthUnit;
            }
            set
            {
                Asset.DisplayLengthUnit = value;
                UpdateAssetLocalStatus(Status.ModifiedLocal);
            }
        }

        /// <summary>
        /// CreatedLocal is never overwritten, so an asset created locally stays marked as new after
        /// later edits.
        /// </summary>
        private void UpdateAssetLocalStatus(Status status)
        {
            if (asset.Status != Status.CreatedLocal)
            {
                asset.SetStatus(status, isCloudUpdate: false);
            }
        }

        /// <summary>
        /// Create a reference parameter.
        /// </summary>
        /// <param name="schemaId"></param>
        /// <param name="referenceId"></param>
        /// <exception cref="SchemaException">If referenceId is null or empty</exception>
        public void CreateReferenceParameter(string schemaId, string referenceId)
        {
            // There is no duplicate check, so the same schema id can be added more than once. The
            // status rule matches CreateInstanceParameterAsync.
            ParameterCreator parameterGenerator = new ParameterCreator(SchemaUtil);
            SchemaObjects.Components.ReferenceParameter referenceParameter = parameterGenerator.CreateReferenceParameter(schemaId, referenceId);

            if (asset.ReferenceParameters == null)
            {
                asset.ReferenceParameters = new List<SchemaObjects.Components.ReferenceParameter>();
            }
            asset.ReferenceParameters.Add(referenceParameter);

            if (asset.Status is Status.Created or Status.Modified)
            {
                asset.SetStatus(Status.ModifiedLocal, isCloudUpdate: false);
            }
        }

        /// <summary>
        /// Create a referenceName Only parameter.
        /// </summary>
        /// <param name="schemaId"></param>
        /// <param name="referencedEntityName"></param>
        /// <exception cref="SchemaException">If referencedEntityName is null or empty</exception>
        public void CreateReferenceNameOnlyParameters(string schemaId, string referencedEntityName)
        {
            ParameterCreator parameterGenerator = new ParameterCreator(SchemaUtil);
            SchemaObjects.Components.ReferenceNameOnlyParameter referenceParameter = parameterGenerator.CreateReferenceNameOnlyParameters(schemaId, referencedEntityName);

            if (asset.ReferenceNameOnlyParameters == null)
            {
                asset.ReferenceNameOnlyParameters = new List<SchemaObjects.Components.ReferenceNameOnlyParameter>();
            }
            asset.ReferenceNameOnlyParameters.Add(referenceParameter);

            if (asset.Status is Status.Created or Status.Modified)
            {
                asset.SetStatus(Status.ModifiedLocal, isCloudUpdate: false);
            }
        }
         
        /// <summary>
        /// Updates an existing instance parameter value.
        /// The parameter update will only succeed if the value type matches the parameter's existing value type.
        /// </summary>
        /// <param name="schemaId">The schema identifier of the parameter to update.</param>
        /// <param name="primitiveValue">The new value of the parameter encapsulated in a <see cref="ParameterDataType"/>.</param>
        /// <returns>The updated parameter, or null if no parameter was found for the provided schema id or the value is incompatible.</returns>
        public IParameter UpdateInstanceParameter(string schemaId, ParameterDataType primitiveValue)
        {
            // A null schemaId matches a parameter whose SchemaId is null. Only the first match is
            // updated.
            SchemaObjects.Components.Parameter existingParameter = asset.Parameters?.Find(parameter => parameter?.SchemaId == schemaId);

            // Returns null both when no parameter matches and when the value fails validation.
            // Callers cannot tell the two cases apart.
            if (existingParameter is not null)
            {
                if (parameterUtilites.IsValidParameterValue(existingParameter.Type, primitiveValue))
                {
                    existingParameter!.ParameterValue = primitiveValue.Value;

                    if (asset.Status != Status.CreatedLocal)
                    {
                        asset.SetStatus(Status.ModifiedLocal, isCloudUpdate: false);
                    }
                    return parameterUtilites.GetParameter(existingParameter);
                }
            }
            return null;
        }

        /// <summary>
        /// Removes an instance parameter from the current Element.
        /// </summary>
        /// <param name="schemaId">The schema identifier of the parameter to remove.</param>
        /// <returns>
        /// <see langword="true"/> if the parameter was successfully deleted; otherwise, <see langword="false"/> if no parameter with the specified schema id was found.
        /// </returns>
        public bool DeleteInstanceParameter(string schemaId)
        {
            // Find the parameter by schema ID
            var parameterToRemove = asset.Parameters?.Find(parameter => parameter.SchemaId == schemaId);

            // Only the first parameter with this schema id is removed.
            if (parameterToRemove is not null)
            {
                // Remove the parameter
                asset.Parameters.Remove(parameterToRemove);

                if (asset.Status != Status.CreatedLocal)
                {
                    asset.SetStatus(Status.ModifiedLocal, isCloudUpdate: false);
                }

                return true;
            }
            return false;
        }

        #region Private Methods

        /// <summary>
        /// This function helps get the parent Type GroupAsset
        /// </summary>
        /// <returns>The Family GroupAsset containing type information</returns>
        private GroupAsset GetTypeNode()
        {
            // Only the first GroupAsset parent is examined, and it counts as the type node only
            // when its Description is "Type". Once type is resolved the lookup is skipped, so a
            // null typeNode stays null.
            if (typeNode == null && type == default_STRING_VALUE)
            {
                var groupAsset = asset.GetParentByType<GroupAsset>()?.FirstOrDefault();
                if (groupAsset != null)
                {
                    if (groupAsset.Description == "Type")
                        typeNode = groupAsset;
                }
                else
                {
                    Logging.logger?.Information($"Warning: Asset {this.Asset.Id} does not have a GroupAsset", nameof(GetTypeNode));
                }
            }

            return typeNode;
        }

        /// <summary>
        /// This function helps get the parent Family GroupAsset
        /// </summary>
        /// <returns>The Family GroupAsset of the Element</returns>
        private GroupAsset GetFamilyNode()
        {
            // Depends on the Type property. An empty type means no type node, and so no family
            // node. The family is the type node's first GroupAsset parent whose Description is
            // "Family".
            if (familyNode == null && !string.IsNullOrEmpty(Type))
            {
                // Type must exist in GroupAsset
                GroupAsset? typeGroup = GetTypeNode().GetParentByType<GroupAsset>().FirstOrDefault();
                if (typeGroup?.Description == "Family") // Find Group Asset with Description "Family"
                {
                    familyNode = typeGroup;
                }
            }
            return familyNode;
        }

        /// <summary>
        /// Get the direct parent Category GroupAsset
        /// </summary>
        /// <returns>The Category GroupAsset of the Element</returns>
        private GroupAsset GetCategoryNode()
        {
            // With a family, the category is the family's first GroupAsset parent with Description
            // "Category". Without one, the element's first GroupAsset parent is taken whatever its
            // Description, which can be the type node itself.
            if (categoryNode == null)
            {
                if (!string.IsNullOrEmpty(Family))
                {
                    GroupAsset? parentFamilyNode = GetFamilyNode().GetParentByType<GroupAsset>().FirstOrDefault();
                    if (parentFamilyNode?.Description == "Category") // Find Group Asset with Description "Category"
                    {
                        categoryNode = parentFamilyNode;
                    }
                }
                else
                {
                    // Try find the parent GroupAsset 
                    categoryNode = asset.GetParentByType<GroupAsset>().FirstOrDefault();
                }
            }
            return categoryNode;
        }

        // Get services.
        protected T GetService<T>()
        {
            // Returns default, which is null for reference types, when no provider was given.
            if (serviceProvider != null)
            {
                return serviceProvider.GetService<T>();
            }
            else
            {
                return default(T);
            }
        }

        #endregion
    }
}
