using Autodesk.DataExchange.Converters.Utils;
using Autodesk.DataExchange.Core;
using Autodesk.DataExchange.Core.Enums;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Exceptions;
using Autodesk.DataExchange.Exceptions.CustomExceptions;
using Autodesk.DataExchange.Extensions;
using Autodesk.DataExchange.Geometry;
using Autodesk.DataExchange.Insights;
using Autodesk.DataExchange.Insights.SessionManager;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Models;
using Autodesk.DataExchange.Models.Components;
using Autodesk.DataExchange.OpenAPI;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.ProgressManager.Interfaces;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.SchemaObjects.Geometry;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using Autodesk.DataExchange.SchemaObjects.Units;
using Autodesk.DataExchange.Schemas.Models;
using Autodesk.DataExchange.Utilities;
using Autodesk.GeometryPrimitives.Data;
using Autodesk.GeometryPrimitives.IO;
using Autodesk.GeometryPrimitives.IO.JSON;
using Autodesk.GeometryUtilities.MeshAPI;
using Autodesk.GeometryUtilities.SDK;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BinaryReference = Autodesk.DataExchange.SchemaObjects.Components.BinaryReference;
using CoordinateSystemVector = Autodesk.DataExchange.SchemaObjects.Components.CoordinateSystemVector;
using Exception = System.Exception;
using GeometryComponent = Autodesk.DataExchange.SchemaObjects.Components.GeometryComponent;
using Matrix4d = Autodesk.DataExchange.SchemaObjects.Math.Matrix4d;
using Parameter = Autodesk.DataExchange.SchemaObjects.Components.Parameter;
using Transformation = Autodesk.DataExchange.SchemaObjects.Components.Transformation;
using Type = System.Type;

namespace Autodesk.DataExchange.DataModels
{
    using Geometry = Autodesk.GeometryPrimitives.Data.Geometry;
    using Metrics = Autodesk.DataExchange.Insights.Metrics;
    using Point3d = Autodesk.GeometryPrimitives.Data.Point3d;
    using ObjectFactory = Autodesk.GeometryPrimitives.IO.JSON.ObjectFactory;

    /// <summary>
    /// Data model for Element
    /// </summary>
    public class ElementDataModel : IElementDataModel
    {
        private ExchangeData exchangeData;
        private IClient client;
        private Client exchangeClient;
        private IServiceProvider serviceProvider;        
        internal SchemaUtil SchemaUtil;
        private Dictionary<string, Task<List<string>>>
            inFlightGeometryRequests; // Requests for geometry extraction in flight
        private ParameterUtilites parameterUtilites;
        private readonly DownloadGeometryHelper downloadGeometryHelper;
        private readonly IGeometryCacheHelper geometryCacheHelper;        
        private GeometryOutputOptions geometryOutputOptions;
        internal static Stopwatch AddElementSW = new Stopwatch();

        /// <summary>
        /// Gets the parameters associated with the exchange as instances of the <see cref="IParameter"/>.
        /// Returns an empty list if no parameters are found.
        /// </summary>
        public IEnumerable<IParameter> Parameters
        {
            get
            {
                if (exchangeData.RootAsset is not DesignAsset designAsset)
                {
                    return Enumerable.Empty<IParameter>();
                }

                return parameterUtilites.GetCombinedParameters(designAsset);
            }
        }

        private ElementDataModel(ExchangeData exchangeData, IClient client)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client", "Client should not be null.");
            }

            if (exchangeData == null)
            {
                throw new ArgumentNullException("exchangeData", "ExchangeData should not be null.");
            }

            this.exchangeData = exchangeData;
            this.client = client;
            exchangeClient = this.client as Client;
            serviceProvider = exchangeClient?.ServiceProvider;           
            SchemaUtil = GetService<SchemaUtil>();
            inFlightGeometryRequests = new Dictionary<string, Task<List<string>>>();
            AttachAddSchemaDelegate();
            parameterUtilites = new ParameterUtilites();
            downloadGeometryHelper = serviceProvider?.GetService(typeof(DownloadGeometryHelper)) as DownloadGeometryHelper;
            geometryCacheHelper = serviceProvider?.GetService(typeof(IGeometryCacheHelper)) as IGeometryCacheHelper;            
        }

        /// <summary>
        /// internal Constructor used for testing
        /// </summary>
        /// <param name="client">The client use to form the element data model</param>
        /// <param name="exchangeData">An instance of ExchangeData to be used by the ElementDataModel Constructor</param>        
        internal static ElementDataModel Create(IClient client, ExchangeData exchangeData = null)
        {
            if(exchangeData == null)
            {
                exchangeData = new ExchangeData((client as Client)?.ServiceProvider);

                var rootAsset = new DesignAsset
                {
                    ObjectInfo = new Component()
                    {
                        Name = "TopLevelAssembly"
                    }
                };

                exchangeData.Add(rootAsset);
                exchangeData.SetRootAsset(rootAsset.Id);
            }

            return new ElementDataModel(exchangeData, client);            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="client">The client use to form the element data model</param>       
        public static ElementDataModel Create(IClient client)
        {
            return Create(client, null);
        }

        private void AttachAddSchemaDelegate()
        {
            // Attach the parent's add schema method to the child schemas so that they get propogated to the top level
            foreach (var asset in exchangeData.GetAssetsByType<InstanceAsset>().ToList())
            {
                if (asset.AddSchema == null)
                {
                    asset.AddSchema += AddSchema;
                }
            }
        }

        internal ExchangeData ExchangeData
        {
            get { return exchangeData; }
        }

        /// <summary>
        /// Gets all Elements that are top-level.
        /// </summary>
        public IEnumerable<Element> TopLevelElements => exchangeData.RootAsset.GetChildrenByType<InstanceAsset>()
                    .Select(item => new Element(serviceProvider, item));

        /// <summary>
        /// Gets a flattened list of elements from the given top-level elements.
        /// </summary>
        public IEnumerable<Element> Elements => GetFlattenedListOfElements(TopLevelElements);

        /// <summary>
        /// Recursive method to get a flattened list of elements from the given top-level elements.
        /// Note - The same element could appear at more than one place in the list. For example, an element could be nested inside another element,
        /// and the top-level elements list could also have the same element.
        /// </summary>
        /// <param name="elements"></param>
        /// <returns></returns>
        private static IEnumerable<Element> GetFlattenedListOfElements(IEnumerable<Element> elements)
            => elements.Concat(
                    elements.SelectMany(
                                        element => GetFlattenedListOfElements(element.GetChildElements()))
                                  )
                       .GroupBy(element => element.Asset.Id)
                       .Select(group => group.FirstOrDefault());

        /// <summary>
        /// Gets all elements that have been deleted.
        /// These are the elements that were removed from the exchange collection.
        /// To get elements deleted with respect to an exchange version, call GetDeletedElements.
        /// </summary>
        public IEnumerable<Element> DeletedElements
            =>
                exchangeData.UnfilteredList()
                .OfType<InstanceAsset>()
                .Where(asset => asset.Status == Status.Deleted)
                .Select(item => new Element(serviceProvider, item))
                .ToList();

        /// <summary>
        /// Gets a list of elements that have been created in the provided newerRevisions
        /// </summary>
        /// <param name="newerRevisions">The list of incoming revisions.</param>
        /// <returns> A list of <see cref="Element"/> or an empty list if no design was created</returns>
        public IEnumerable<Element> GetCreatedElements(IEnumerable<string> newerRevisions)
        {            
            return Elements.Where(element => element.GetStatus(newerRevisions) == Status.Created);
        }

        /// <summary>
        /// Gets a list of elements that have been modified in the provided newerRevisions
        /// </summary>
        /// <param name="newerRevisions"></param>
        /// <returns></returns>
        public IEnumerable<Element> GetModifiedElements(IEnumerable<string> newerRevisions)
        {            
            return Elements.Where(element => element.GetStatus(newerRevisions) == Status.Modified);
        }

        /// <summary>
        /// Gets a list of elements that have been deleted in the provided newerRevisions
        /// </summary>
        /// <param name="newerRevisions"></param>
        /// <returns></returns>
        public IEnumerable<Element> GetDeletedElements(IEnumerable<string> newerRevisions)
        {
            if (newerRevisions == null)
            {
                throw new ArgumentNullException("newerRevisions", "NewerRevisions cannot be null.");
            }

            return DeletedElements
                    .Where(element => newerRevisions.Contains(element.Asset.Revision))
                    .ToList();
        }

        /// <summary>
        /// Gets a list of elements that are valid in the provided revisions
        /// </summary>
        /// <param name="revisions"></param>
        /// <returns></returns>
        public IEnumerable<Element> GetAllElements(IEnumerable<string> revisions)
        {
            if (revisions == null)
            {
                throw new ArgumentNullException("revisions", "Revisions cannot be null.");
            }

            var revisionSet = new HashSet<string>(revisions);
            return Elements.Where(element => revisionSet.Contains(element.Asset.Revision))
                .ToList();
        }

        // Delegate used to add schema objects to the list of schemas in ExchangeData
        private void AddSchema(Schema schema)
        {
            exchangeData.AddSchema(schema);
        }

        /// <summary>
        /// Adds an element to the exchange
        /// </summary>
        /// <param name="properties">The element's properties</param>
        /// <returns>Instance of <see cref="Element"/> or an exception thrown if the element was not added to the exchange.</returns>
        public Element AddElement(ElementProperties properties)
        {
            return AddElement(properties, null);
        }

        /// <summary>
        /// Adds an element to the exchange
        /// </summary>
        /// <param name="properties">The element's properties</param>
        /// <param name="parent">The parent of the new element
        /// To create a top-level element, set this property to null.</param>
        /// <returns>Instance of <see cref="Element"/> or an exception thrown if the element was not added to the exchange.</returns>
        public Element AddElement(ElementProperties properties, Element parent)
        {
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            properties.Validate(parent != null);

            if (GetElementById(properties.ElementId) != null)
            {
                throw new ArgumentException($"The elementId - {properties.ElementId} already exists");
            }          

            var instanceAsset = CreateAndAddInstanceAsset(properties);

            // If parent is null - this means that the element is to be directly parented at root
            if (parent == null)
            {
                var rootAsset = exchangeData.RootAsset;
                rootAsset.AddChild(instanceAsset, new ContainmentRelationship());
                this.SetAssetAsModified(rootAsset);
            }

            this.CreateGroups(properties, instanceAsset);

            if (parent != null)
            {
                this.AttachParent(parent, instanceAsset);
            }

            return new Element(serviceProvider, instanceAsset);
        }


        /// <summary>
        /// Creates a parameter under the specified type in the data model.
        /// </summary>
        /// <param name="type">The type to which the parameter should be added.</param>
        /// <param name="parameterDefinition">The <see cref="IParameter"/> object containing the parameter details.</param>
        /// <returns>The created parameter as an <see cref="IParameter"/> object.</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="type"/> or <paramref name="parameterDefinition"/> is null or empty.
        /// </exception>
        /// <exception cref="NotFoundException">
        /// Thrown if the specified type cannot be found in the data model.
        /// </exception>
        public async Task<IParameter> CreateTypeParameterAsync(string type, IParameter parameterDefinition)
        {
            if (string.IsNullOrEmpty(type))
            {
                throw new ArgumentNullException("type", "type cannot be null or empty.");
            }
            if (parameterDefinition == null)
            {
                throw new ArgumentNullException("parameterDefinition", "parameterDefinition cannot be null or empty.");
            }
            
            try
            {
                var typeDesignAsset = GetTypeDesignAsset(type);
                if (typeDesignAsset == null)
                {                    
                    throw new NotFoundException($"Unable to find type:{type}");
                }
                var parameterSchemaClass = new ParameterCreator(SchemaUtil);
                parameterSchemaClass.AddSchema += AddSchema;
                var parameter = await parameterSchemaClass.CreateParameterAsync(parameterDefinition).ConfigureAwait(false);

                // Create parameter object if needed and add it to the parameter list
                typeDesignAsset.Parameters ??= new List<SchemaObjects.Components.Parameter>();
                AddParameter(typeDesignAsset?.Parameters, parameter);
                if ((typeDesignAsset.Status == Status.Created) || (typeDesignAsset.Status == Status.Modified))
                {
                    typeDesignAsset.SetStatus(Status.ModifiedLocal);
                }
                return parameterUtilites.GetParameter(parameter);
            }
            catch (NotFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                Logging.logger.Error("Error while creating type parameter:" + type + "-" + $"{ex}", nameof(CreateTypeParameterAsync));
                throw;
            }
        }
        private void AddParameter(List<SchemaObjects.Components.Parameter> parametersInAsset, SchemaObjects.Components.Parameter parameter)
        {
            if (parametersInAsset == null || parameter == null)
            {
                return;
            }

            if (!parameter.IsCustomParameter)
            {
                parametersInAsset.Add(parameter);
                return;
            }
   
            if ( parametersInAsset?.Find(p => p.Name == parameter.Name) == null)
            {
                parametersInAsset.Add(parameter);
                return;
            }

            Logging.logger?.Error($"Parameter with name '{parameter.Name}' already exists for the model.", nameof(AddParameter));
            throw new ArgumentException($"Parameter with name '{parameter.Name}' already exists for the model.");
        }

        /// <summary>
        /// Finds a parameter with the specified name within a given type element.
        /// </summary>
        /// <param name="type">The type element containing the parameter.</param>
        /// <param name="parameterName">The name of the parameter to find.</param>
        /// <returns>The found parameter, or <c>null</c> if not found.</returns>        
        public IParameter FindTypeParameter(string type, string parameterName)
        {
            if (string.IsNullOrEmpty(type))
            {
                throw new ArgumentNullException("type", "type cannot be null or empty.");
            }

            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName", "parameterName cannot be null or empty.");
            }

            var typeDesignAsset = GetTypeDesignAsset(type);
            if (typeDesignAsset == null)
            {
                throw new NotFoundException("Unable to find type:" + type);
            }

            var parameter = parameterUtilites.FindParameter(typeDesignAsset.Parameters, parameterName);
            return (parameter != null) ? parameterUtilites.GetParameter(parameter) : null;
        }

        /// <summary>
        /// Adds a parameter to the root asset of the Exchange
        /// </summary>
        /// <param name="parameterDefinition">The parameter to be added to the exchange</param>
        /// <returns>Instance of <see cref="Parameter"/> or an exception thrown if the parameter was not added to the exchange.</returns>
        public async Task<IParameter> AddParameterAsync(IParameter parameterDefinition)
        {
            try
            {              
                var rootAsset = exchangeData.RootAsset as DesignAsset;
                if(rootAsset == null)
                {
                    throw new NotFoundException("RootAsset not present");
                }

                var parameterSchemaClass = new ParameterCreator(SchemaUtil);
                parameterSchemaClass.AddSchema += AddSchema;
                var parameter = await parameterSchemaClass.CreateParameterAsync(parameterDefinition).ConfigureAwait(false);                

                // Create parameter object in root asset if needed and add it to the parameter list
                rootAsset.Parameters ??= new List<SchemaObjects.Components.Parameter>();
                AddParameter(rootAsset?.Parameters, parameter);
                if ((rootAsset.Status == Status.Created) || (rootAsset.Status == Status.Modified))
                {
                    rootAsset.SetStatus(Status.ModifiedLocal);
                }
                return parameterUtilites.GetParameter(parameter);
            }

            catch (NotFoundException)
            {
                throw;
            }
            catch (Exception e)
            {
                Logging.logger.Error("Error while creating root asset parameter" + "-" + $"{e}", nameof(AddParameterAsync));
                throw;
            }
        }

        /// <summary>
        /// Updates the parameter in the root asset of the Exchange
        /// </summary>
        /// <param name="schemaId">The id of the parameter to be updated</param>
        /// <param name="value">The value of the parameter to be updated that must have a non-null Value</param>
        /// <returns>The updated parameter as an instance of <see cref="IParameter"/> or null if the parameter with id schemaId cannot be found in the root asset.</returns>        
        public IParameter UpdateParameter(string schemaId, ParameterDataType value)
        {           
            if (exchangeData.RootAsset is not DesignAsset rootAsset)
            {
                throw new NotFoundException("RootAsset not present");
            }

            if (string.IsNullOrEmpty(schemaId))
            {
                throw new ArgumentNullException("schemaId", "schemaId cannot be null or empty.");
            }

            if (value == null || value.Value == null)
            {
                throw new ArgumentNullException("value", "value cannot be null.");
            }

            var updatedValue = value;

            SchemaObjects.Components.Parameter param = rootAsset.Parameters?
                .Find(parameter => parameter.SchemaId == schemaId);

            if (param != null && parameterUtilites.IsValidParameterValue(param.Type, updatedValue))
            {
                param.ParameterValue = updatedValue.Value;
                SetAssetAsModified(rootAsset);

                return parameterUtilites.GetParameter(param);
            }

            return null;
        }       

        /// <summary>
        /// Deletes the parameter in the root asset of the Exchange
        /// If the parameter was not found in the root asset return false
        /// </summary>
        /// <param name="schemaId">The id of the parameter to be deleted</param>
        /// <returns>Instance of <see cref="bool"/></returns>
        public bool DeleteParameter(string schemaId)
        {            
            if (string.IsNullOrEmpty(schemaId))
            {
                throw new ArgumentNullException("schemaId", "SchemaId cannot be null or empty.");
            }

            DesignAsset rootAsset = exchangeData.RootAsset as DesignAsset;
            bool parameterDeleted = false;
            if(rootAsset == null)
            {
                throw new NotFoundException("RootAsset not present");
            }

            SchemaObjects.Components.Parameter param = rootAsset.Parameters?
                    .Find(parameter => parameter.SchemaId == schemaId);

            if (param != null)
            {
                rootAsset.Parameters.Remove(param);
                SetAssetAsModified(rootAsset);
                parameterDeleted = true;
            }
            return parameterDeleted;            
        }       

        private InstanceAsset CreateAndAddInstanceAsset(ElementProperties properties)
        {
            var instanceAsset = new InstanceAsset();
            instanceAsset.AddSchema += AddSchema;

            instanceAsset.ObjectInfo = new Component()
            {
                SourceId = properties.ElementId,
                Name = properties.Name,
            };

            // set transform to identity if element does not have a transform
            if (properties?.Transformation != null)
            {
                instanceAsset.Transformation = properties.Transformation._transformationSchema;
            }
            else
            {
                instanceAsset.Transformation = new Transformation
                {
                    MatrixRepresentation = new Models.Math.Matrix4d().matrix4dSchema
                };
            }

            instanceAsset.LengthUnit = properties.LengthUnit;
            instanceAsset.DisplayLengthUnit = properties.DisplayLengthUnit;

            SetInstanceAssetName(properties, instanceAsset);
            AddElementSW.Start();
            exchangeData.Add(instanceAsset);
            AddElementSW.Stop();
            return instanceAsset;
        }

        private void CreateGroups(ElementProperties properties, InstanceAsset instanceAsset)
        {
            if(!ValidateGroupProperties(properties))
            {
                return;
            }

            CreateAndAttachGroupAssets(properties, instanceAsset);
        }

        private bool ValidateGroupProperties(ElementProperties properties)
        {
            string category = properties.Category;
            string family = properties.Family;
            string type = properties.Type;

            if (string.IsNullOrEmpty(category) &&
                string.IsNullOrEmpty(family) &&
                string.IsNullOrEmpty(type))
            {
                return false;
            }
            else if (string.IsNullOrEmpty(category))
            {
                throw new ArgumentException("Category can not be null or empty");
            }
            else if (string.IsNullOrEmpty(family) ^ string.IsNullOrEmpty(type))
            {
                throw new ArgumentException("Family without type or vice-versa is invalid");
            }

            return true;
        }

        private void CreateAndAttachGroupAssets(ElementProperties properties, InstanceAsset instanceAsset)
        {
            GroupAsset categoryGroupAsset = null;
            GroupAsset familyGroupAsset = null;
            GroupAsset typeGroupAsset = null;
            GroupAsset parentGroupForInstanceAsset = null;

            if (!string.IsNullOrEmpty(properties.Category))
            {
                categoryGroupAsset = FindOrCreateGroupAsset(properties.Category, "Category");
                parentGroupForInstanceAsset = categoryGroupAsset;
            }

            if (!string.IsNullOrEmpty(properties.Family))
            {
                //Family should have a parent category
                familyGroupAsset = FindOrCreateGroupAsset(properties.Family, "Family", categoryGroupAsset);
            }

            if (!string.IsNullOrEmpty(properties.Type))
            {
                //Type should have a parent family
                typeGroupAsset = FindOrCreateGroupAsset(properties.Type, "Type", familyGroupAsset);

                var typeDesignAsset = typeGroupAsset.GetChildrenByType<DesignAsset>().FirstOrDefault(asset => asset.ObjectInfo.Name == properties.Type);
                if (typeDesignAsset == null)
                {
                    typeDesignAsset = CreateTypeDesignAsset(properties.Type);
                    typeGroupAsset.AddChild(typeDesignAsset, new ContainmentRelationship());
                }

                //Instance asset will not have a direct parent child relationship with the category or family. 
                //It will only have a reference relationship with the type design asset, which has containment relationship with the parent type group asset.
                instanceAsset.AddChild(typeDesignAsset, new ReferenceRelationship{ Type = new SchemaObjects.Components.Type { Value = true } });
                parentGroupForInstanceAsset = typeGroupAsset;
            }

            parentGroupForInstanceAsset.AddChild(instanceAsset, new ReferenceRelationship());
            this.SetAssetAsModified(parentGroupForInstanceAsset);
        }

        private void SetInstanceAssetName(ElementProperties properties, InstanceAsset instanceAsset)
        {
            if (!string.IsNullOrEmpty(properties?.Name))
            {
                instanceAsset.ObjectInfo.Name = properties?.Name;
            }
            else
            {
                if (!string.IsNullOrEmpty(properties.Type))
                {
                    instanceAsset.ObjectInfo.Name = properties.Category + "_" + properties.Family + "_" + properties.Type + "_" + properties.ElementId;
                }
                else
                {
                    instanceAsset.ObjectInfo.Name = properties.Category + "_" + properties.ElementId;
                }
            }
        }

        private void AttachParent(Element parent, InstanceAsset instanceAsset)
        {
            var parentDesignAsset = parent.Asset.ChildNodes
                .Where(nodeRel =>
                        (nodeRel.Relationship is ReferenceRelationship relationship)
                        && (relationship.ModelStructure?.Value ?? false)
                        )
                    .Select(item => item.Node)
                    .OfType<DesignAsset>()
                    .FirstOrDefault();

            // Create a design asset if the parent does not have one
            if (parentDesignAsset == null)
            {
                parentDesignAsset = new DesignAsset()
                {
                    ObjectInfo = new Component()
                    {
                        Name = parent.Asset.ObjectInfo?.SourceId,
                    }
                };
                parentDesignAsset.LengthUnit = parent.Asset.LengthUnit;
                parentDesignAsset.DisplayLengthUnit = parent.Asset.DisplayLengthUnit;

                exchangeData.Add(parentDesignAsset);
                parent.Asset.AddChild(parentDesignAsset, new ReferenceRelationship
                {
                    ModelStructure = new ModelStructure
                    {
                        Value = true,
                    }
                });
            }

            parentDesignAsset.AddChild(instanceAsset, new ContainmentRelationship());
            this.SetAssetAsModified(parentDesignAsset);
        }

        /// <summary>
        /// Update an element's properties in the exchange
        /// <param name="elementId">The id of the element to update</param>
        /// <param name="properties">The updated properties of the element</param>
        /// </summary>
        /// <returns>True - if the element has been updated. False - otherwise.</returns>
        [Obsolete("This method is deprecated, please use element.[properties] directly instead.")]
        public bool UpdateElement(string elementId, ElementProperties properties)
        {
            if (properties == null)
            {
                throw new ArgumentNullException("properties", "Properties cannot be null.");
            }

            var element = GetElementById(elementId);

            if (element == null)
            {
                return false;
            }

            var instanceAsset = element.Asset;

            if (properties.Transformation != null)
            {
                instanceAsset.Transformation = properties.Transformation._transformationSchema;
            }
            else
            {
                instanceAsset.Transformation = new Transformation()
                {
                    MatrixRepresentation = new Models.Math.Matrix4d().matrix4dSchema
                };
            }

            if (!string.IsNullOrEmpty(properties?.Name))
            {
                instanceAsset.ObjectInfo.Name = properties?.Name;
            }
            this.SetAssetAsModified(element.Asset);
            return true;
        }

        /// <summary>
        /// Delete an element from the Exchange
        /// If the element does not exist in the Exchange, return false
        /// </summary>
        /// <param name="elementId">Id of the element</param>
        /// <returns>True if the element is successfully deleted. False - otherwise.</returns>
        public bool DeleteElement(string elementId)
        {
            var element = GetElementById(elementId);
            if (element == null)
            {
                return false;
            }

            // Recursively delete all non-shared child elements of this element
            DeleteAllChildElements(element);

            DeleteModelStructureAndGeometries(element.asset);
            SetParentAssetsAsModified(element);
            
            // Do not delete the child relationships of the element to be deleted because
            // other elements can hold a reference to the element to be deleted. If child relationships are deleted for the element to be deleted
            // then the states of the other elements which hold a reference will become invalid.
            exchangeData.Remove(element.Asset);

            return true;
        }

        private void DeleteAllChildElements(Element elementToDelete)
        {
            // Non-shared child elements have a parent relationship explicitly on them.
            // Shared elements don't have it, therefore they don't get deleted in the recursive call.
            var nonSharedChildElements = elementToDelete.GetNonSharedChildElements();
            if (nonSharedChildElements != null)
            {
                var Ids = nonSharedChildElements.Select(item => item.Id).ToArray();
                foreach (var id in Ids)
                {
                    DeleteElement(id);
                }
            }
        }

        private void DeleteModelStructureAndGeometries(InstanceAsset instanceAsset)
        {
            var designAsset = instanceAsset.ChildNodes
                .Where(nodeRel =>
                        (nodeRel.Relationship is ReferenceRelationship relationship)
                        && (relationship.ModelStructure?.Value ?? false)
                        )
                    .Select(item => item.Node)
                    .OfType<DesignAsset>()
                    .FirstOrDefault();

            // Currently, sharing of model structure among multiple elements is not supported
            // Only delete the model structure if this element is the only parent for the design asset.
            if ((designAsset?.Parent?.Count ?? 2) == 1)
            {
                DeleteDesignAssetAndGeometrySubtrees(designAsset);
            }
        }

        private void DeleteDesignAssetAndGeometrySubtrees(DesignAsset designAsset)
        {
            // Non-shared child geometries have a parent relationship explicitly on them.
            // Shared geometries hold a reference to their parent design assets, and hence don't have a parent relationship explicitly on them.
            // Therefore, geometries which are shared under multiple design models do not get deleted.
            var geometryAssets = designAsset.ChildNodes
                        .Where(nodeRel =>
                                nodeRel.Relationship is ContainmentRelationship)
                        .Select(item => item.Node)
                        .OfType<GeometryAsset>()
                        .Where(asset => asset.Parent.Count == 1);

            DeleteGeometryAndRenderStyleAssets(geometryAssets);
            exchangeData.Remove(designAsset);
        }

        private void SetParentAssetsAsModified(Element element)
        {
            // all instance assets that get deleted should set the design asset that they are directly parented under as modified
            var masterDesignAsset = element.Asset.ParentNodes
                .Where(nodeRel =>
                        (nodeRel.Relationship is ContainmentRelationship
                        && nodeRel.Node.GetParentByType<InstanceAsset>().Any()))
                        .Select(item => item.Node)
                        .OfType<DesignAsset>()
                        .FirstOrDefault();

            if (masterDesignAsset != null)
            {
                this.SetAssetAsModified(masterDesignAsset);
            }

            // all instance assets that are parented by the root asset (top level) should set the root asset as modified
            var rootAsset = exchangeData?.RootAsset as DesignAsset;
            if (rootAsset != null && element.Asset.GetParentByType<DesignAsset>().Contains(rootAsset))
            {
                this.SetAssetAsModified(rootAsset);

            }

            // The parent group asset will always have a reference to the type design asset, which will in turn be directly referenced by the instance asset.
            // So, the group asset becomes an indirect parent, and must be marked modified whenever the instance asset is marked as modified.
            var groupAsset = element.Asset.GetParentByType<GroupAsset>().FirstOrDefault();
            if (groupAsset != null)
            {
                this.SetAssetAsModified(groupAsset);
            }
        }

        /// <summary>
        /// Updates the type parameter of the Exchange        
        /// </summary>
        /// <param name="type">The type for which the parameter value has to be updated.</param>
        /// <param name="schemaId">The id of the parameter to be updated</param>
        /// <param name="value">The value of the parameter to be updated that must have a non-null Value</param>
        /// <returns>The updated parameter as an instance of <see cref="IParameter"/> or null if the parameter with id schemaId cannot be found in the type asset.</returns>        
        public IParameter UpdateTypeParameter(string type, string schemaId, ParameterDataType value)
        {
            if (string.IsNullOrEmpty(type))
            {
                throw new ArgumentNullException("type", "type cannot be null or empty.");
            }
            if (string.IsNullOrEmpty(schemaId))
            {
                throw new ArgumentNullException("schemaId", "schemaId cannot be null or empty.");
            }

            if (value == null || value.Value == null)
            {
                throw new ArgumentNullException("value", "value cannot be null.");
            }

            var typeDesignAsset = GetTypeDesignAsset(type);
            if (typeDesignAsset == null)
            {
                throw new NotFoundException("Unable to find type:" + type);
            }
            
            var updatedValue = value;

            SchemaObjects.Components.Parameter param = typeDesignAsset.Parameters?
                .Find(parameter => parameter.SchemaId == schemaId);

            if (param != null && parameterUtilites.IsValidParameterValue(param.Type, updatedValue))
            {
                param.ParameterValue = updatedValue.Value;
                SetAssetAsModified(typeDesignAsset);

                return parameterUtilites.GetParameter(param);
            }
            return null;
        }

        /// <summary>
        /// Deletes the parameter of specified type in the exchange
        /// </summary>
        /// <param name="type">The type that contains the parameter that needs to be deleted.</param>
        /// <param name="schemaId">The id of the parameter to be deleted</param>
        /// <returns> True if parameter is successfully deleted else False </returns> 
        public bool DeleteTypeParameter(string type, string schemaId)
        {
            if (string.IsNullOrEmpty(type))
            {
                throw new ArgumentNullException("type", "type cannot be null or empty.");
            }
            if (string.IsNullOrEmpty(schemaId))
            {
                throw new ArgumentNullException("schemaId", "SchemaId cannot be null or empty.");
            }
            bool parameterDeleted = false;

            var typeDesignAsset = GetTypeDesignAsset(type);
            if (typeDesignAsset == null)
            {
                throw new NotFoundException("Unable to find type:" + type);
            }
            
            SchemaObjects.Components.Parameter param = typeDesignAsset.Parameters?
                    .Find(parameter => parameter.SchemaId == schemaId);

            if (param != null)
            {
                typeDesignAsset.Parameters.Remove(param);
                SetAssetAsModified(typeDesignAsset);
                parameterDeleted = true;
            }
            return parameterDeleted;
            
        }

        /// <summary>
        /// Get the parameters of a type
        /// </summary>
        /// <param name="types">The types for which the parameters need to be fetched. If null or Empty, parameters of all types are returned</param>
        /// <returns>A Dictionary of parameters with family-type combined name as key else empty dictionary.</returns>
        [Obsolete("This method is deprecated, please use GetTypeParameters(params string[] types) instead.")]
        public IDictionary<string, IEnumerable<IParameter>> GetTypeParameters(IEnumerable<string> types = null)
        {
            return GetTypeParameters(types != null ? types.ToArray() : null);
        }

        /// <summary>
        /// Get the parameters of a type
        /// </summary>
        /// <param name="types">The types for which the parameters need to be fetched. If null or Empty, parameters of all types are returned</param>
        /// <returns>A Dictionary of parameters with family-type combined name as key else empty dictionary.</returns>
        public IDictionary<string, IEnumerable<IParameter>> GetTypeParameters(params string[] types)
        {
            if(types != null && types.Length != 0)
                return GetTypeParametersofTypes(types.ToList());
            return GetAllTypeParameters();
        }

        private Dictionary<string, IEnumerable<IParameter>> GetTypeParametersofTypes(IEnumerable<string> types)
        {            
            var result = new Dictionary<string, IEnumerable<IParameter>>();
            foreach (string type in types)
            {
                var typeDesignAsset = GetTypeDesignAsset(type);
                if (typeDesignAsset != null)
                {
                    IEnumerable<IParameter> parameterList = GetParametersforTypeAsset(typeDesignAsset);
                    if (parameterList != null)
                    {
                        result.Add(GetFamilyTypeName(typeDesignAsset), parameterList);
                    }
                }
            }
            return result;
        }

        private IDictionary<string, IEnumerable<IParameter>> GetAllTypeParameters()
        {
            Dictionary<string, IEnumerable<IParameter>> result = new Dictionary<string, IEnumerable<IParameter>>();

            // Get Parameters of all types
            foreach (var groupAsset in exchangeData.GetAssetsByType<GroupAsset>().ToList())
            {
                var typeDesignAsset = groupAsset.ChildNodes
                    .Where(nodeRel =>
                        nodeRel.Relationship is ContainmentRelationship)
                    .Select(item => item.Node)
                    .FirstOrDefault() as DesignAsset;

                if (typeDesignAsset != null)
                {                    
                    IEnumerable<IParameter> parameterList = GetParametersforTypeAsset(typeDesignAsset);
                    if (parameterList != null)
                    {
                        result.Add(GetFamilyTypeName(typeDesignAsset), parameterList);
                    }
                }
            }
            return result;
        }

        private IEnumerable<IParameter> GetParametersforTypeAsset(DesignAsset typeDesignAsset)
        {
            if (typeDesignAsset.ObjectInfo == null || string.IsNullOrEmpty(typeDesignAsset.ObjectInfo?.Name))
            {
                Logging.logger?.Error("Type Design Asset object into is null or object info name is null or empty:" + typeDesignAsset, nameof(GetParametersforTypeAsset));
                return null;
            }

            return parameterUtilites.GetCombinedParameters(typeDesignAsset);
        }
#region Type Helper Methods
        private DesignAsset CreateTypeDesignAsset(string type)
        {
            DesignAsset designAsset = new DesignAsset();
            designAsset.ObjectInfo = new Component()
            {
                Name = type,
            };
            designAsset.LengthUnit = new Unit();
            designAsset.DisplayLengthUnit = new Unit();

            exchangeData.Add(designAsset);
            return designAsset;
        }

        private DesignAsset GetTypeDesignAsset(string type)
        {
            return exchangeData
                .GetAssetsByType<DesignAsset>()
                .FirstOrDefault(asset => asset.ObjectInfo.Name == type && CheckForGroupAssetAsParent(asset));
        }

        private string GetFamilyTypeName(DesignAsset typeDesignAsset)
        {
            var familyGroupAsset = typeDesignAsset.GetParentByType<GroupAsset>().FirstOrDefault()?.GetParentByType<GroupAsset>().FirstOrDefault();
            return familyGroupAsset?.ObjectInfo?.Name + "_" + typeDesignAsset.ObjectInfo?.Name;
        }

        private bool CheckForGroupAssetAsParent(Node asset)
        {
            var groupAssets = asset.GetParentByType<GroupAsset>();

            if (groupAssets == null || !groupAssets.Any())
            {
                return false;
            }

            return true;
        }

#endregion
        /// <summary>
        /// Gets a service of the specified type from the current scope
        /// </summary>
        /// <typeparam name="T">Type of service</typeparam>
        /// <returns>An instance of the specified type or null, if the service was not found</returns>
        protected T GetService<T>()
        {
            T service = default;
            if (serviceProvider != null)
            {
                service = serviceProvider.GetService<T>();
            }
            return service;
        }

        private void SetAssetAsModified(BaseAsset asset)
        {
            if (asset == null)
            {
                return;
            }
            // if the asset is created locally, it will be in the created state on the server
            // So we don't have to mark it as modified   
            if (asset.Status != Status.CreatedLocal)
            {  
                asset.SetStatus(Status.ModifiedLocal);
            }
        }

        private void DeleteGeometryAndRenderStyleAssets(IEnumerable<GeometryAsset> geometryAssets)
        {
            // Delete styles attached to a geometry asset
            // At this point, we chose not to keep hanging nodes on the exchange graph (such as a detached style and texture)
            // Currently, render styles are guaranteed to be non-shared among geometry assets, since the user cannot set the style
            foreach (var geomAsset in geometryAssets.ToList())
            {
                var fileGeometryId = exchangeData.UnsavedGeometryMapping?.FirstOrDefault(item => item.Key == geomAsset.Id).Key;
                if (fileGeometryId != null)
                {                    
                    exchangeData.UnsavedGeometryMapping.Remove(fileGeometryId);
                }

                var customGeometryId = exchangeData.UnsavedMeshGeometryMapping?.FirstOrDefault(item => item.Key == geomAsset.Id).Key;
                if (customGeometryId != null)
                {
                    exchangeData.UnsavedMeshGeometryMapping.Remove(customGeometryId);
                }

                var meshObjectGeometryID = exchangeData.UnsavedCustomGeometryMapping?.FirstOrDefault(item => item.Key == geomAsset.Id).Key;
                if (meshObjectGeometryID != null)
                {
                    exchangeData.UnsavedCustomGeometryMapping.Remove(meshObjectGeometryID);
                }
     
                exchangeData.UserInputRenderStyleAssets.Remove(geomAsset.Id);

                foreach (var child in geomAsset.ChildNodes
                        .Where(nodeRel =>
                                nodeRel.Relationship is ReferenceRelationship)
                        .Select(item => item.Node)
                        .OfType<RenderStyleAsset>()
                        .Where(asset => asset.Parent.Count == 1).ToList())
                {
                    exchangeData.Remove(child);
                }

                exchangeData.Remove(geomAsset);
            }
        }

        private GroupAsset FindOrCreateGroupAsset(string name, string description, GroupAsset parent = null)
        {
            var asset = exchangeData.GetAssetsByType<GroupAsset>()
               .FirstOrDefault(asset =>
               {
                   if (asset == null)
                       return false;

                   if (asset.ObjectInfo?.Name != name || asset.Description != description)
                       return false;

                   if (parent == null)
                       return true;

                   return asset.GetParentByType<GroupAsset>().FirstOrDefault().Id == parent.Id;
               });

            if (asset != null)
            {
                return asset;
            }

            asset = new GroupAsset()
            {
                ObjectInfo = new Component()
                {
                    Name = name,
                },
                Description = description
            };
            exchangeData.Add(asset);
            exchangeData.RootAsset.AddChild(asset, new ContainmentRelationship());

            if(parent != null)
            {
                parent.AddChild(asset, new ReferenceRelationship());
            }

            return asset;
        }

        private GroupAsset FindGroupAsset(string name, string description)
        {
            return exchangeData.GetAssetsByType<GroupAsset>()
               .FirstOrDefault(asset =>
               {
                    return asset.ObjectInfo.Name == name && asset.Description == description;
               });
        }
        #region Element Attributes

        /// <summary>
        /// Get the element denoted by the specified Id
        /// </summary>
        /// <param name="id">Id of the element</param>
        /// <returns>Instance of <see cref="Element"/> or null if the element does not exist in the Exchange Data.</returns>
        public Element GetElementById(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id", "Element Id cannot be null.");
            }

            if (exchangeData.P_InstanceAssetIdtoSourceIdMapping.ContainsKey(id))
            {
                var asset = exchangeData.GetAssetById(exchangeData.P_InstanceAssetIdtoSourceIdMapping[id]);
                if ((asset != null) && (asset.Status != Status.DeletedLocal) && (asset.Status != Status.Deleted))
                {
                    return new Element(this.serviceProvider, (InstanceAsset)asset);
                }
            }
            return null;
        }

        internal void SetElementType(Element element, string typeName)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element), "Element cannot be null.");
            }

            if (string.IsNullOrWhiteSpace(typeName))
            {
                throw new ArgumentException("Type name cannot be null, empty, or whitespace.", nameof(typeName));
            }
            // Lock the exchange data to prevent any other process from adding/removing group assets.
            lock (exchangeData)
            {
                // Check if the element already has a parent type with the same name. Return early if SetType is being called with the same type name.
                if (element.Asset.GetParentByType<GroupAsset>().ToList().FirstOrDefault(asset => asset.Description == "Type" && asset.ObjectInfo.Name == typeName) is not null)
                {
                    return;
                }
                // Remove the instance asset from the existing type design asset and type group asset.
                RemoveElementFromExistingType(element);
                // find or create the type group asset and design asset and add the instance asset to the type design asset.
                GroupAsset typeGroupAsset = FindOrCreateGroupAsset(typeName, "Type");
                typeGroupAsset.AddChild(element.Asset, new ReferenceRelationship());
                DesignAsset typeDesignAsset = typeGroupAsset.GetChildrenByType<DesignAsset>().ToList().FirstOrDefault(asset => asset.ObjectInfo.Name == typeName);
                if (typeDesignAsset == null)
                {
                    typeDesignAsset = CreateTypeDesignAsset(typeName);
                    typeGroupAsset.AddChild(typeDesignAsset, new ContainmentRelationship());
                }
                element.Asset.AddChild(typeDesignAsset, new ReferenceRelationship { Type = new SchemaObjects.Components.Type { Value = true } });
            }
        }

        internal void SetElementCategory(Element element, string categoryName)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element), "Element cannot be null.");
            }

            if (string.IsNullOrWhiteSpace(categoryName))
            {
                throw new ArgumentException("Category name cannot be null, empty, or whitespace.", nameof(categoryName));
            }
            // Check if the element already has a parent category with the same name. Return early if SetCategory is being called with the same value.
            if (element.Asset.GetParentByType<GroupAsset>().FirstOrDefault(asset => asset.Description == "Category" && asset.ObjectInfo.Name == categoryName) is not null)
            {
                return;
            }
            // Remove the instance asset from the existing category group asset.
            RemoveElementFromExistingCategory(element);
            // find or create the category group asset and add the instance asset to the category group.
            GroupAsset categoryGroupAsset = FindOrCreateGroupAsset(categoryName, "Category");
            categoryGroupAsset.AddChild(element.Asset, new ReferenceRelationship());
        }

        private void RemoveElementFromExistingCategory(Element element)
        {
            GroupAsset existingCategoryGroupAsset = element.Asset.GetParentByType<GroupAsset>().FirstOrDefault(asset => asset.Description == "Category" && asset.ObjectInfo.Name != null);
            if (existingCategoryGroupAsset == null)
            {
                return;
            }
            RemoveCategoryGroupRelationship(element, existingCategoryGroupAsset);
        }

        private void RemoveCategoryGroupRelationship(Element element, Node categoryGroupAsset)
        {
            NodeRelationship categoryNodeRelationship = categoryGroupAsset.ChildNodes.Find(node => node.Node.Id == element.Asset.Id && node.Relationship is ReferenceRelationship);
            if (categoryNodeRelationship != null)
            {
                categoryGroupAsset.ChildNodes.Remove(categoryNodeRelationship);
            }
            RemoveBidirectionalParentRelationship(element.Asset, categoryGroupAsset);
        }

        private void RemoveElementFromExistingType(Element element)
        {
            GroupAsset existingTypeGroupAsset = element.Asset.GetParentByType<GroupAsset>().ToList().FirstOrDefault(asset => asset.Description == "Type" && asset.ObjectInfo.Name != null);
            if (existingTypeGroupAsset == null)
            {
                return;
            }
            RemoveTypeGroupRelationship(element, existingTypeGroupAsset);
            RemoveTypeDesignAssetRelationship(element, existingTypeGroupAsset);
        }

        private void RemoveTypeGroupRelationship(Element element, Node typeGroupAsset)
        {
            NodeRelationship typeNodeRelationship = typeGroupAsset.ChildNodes.ToList().Find(node => node.Node.Id == element.Asset.Id && node.Relationship is ReferenceRelationship);
            if (typeNodeRelationship != null)
            {
                typeGroupAsset.ChildNodes.Remove(typeNodeRelationship);
            }
            RemoveBidirectionalParentRelationship(element.Asset, typeGroupAsset);
        }

        private void RemoveTypeDesignAssetRelationship(Element element, Node typeGroupAsset)
        {
            DesignAsset typeDesignAsset = typeGroupAsset.GetChildrenByType<DesignAsset>().ToList().FirstOrDefault(asset => asset.ObjectInfo.Name == (typeGroupAsset as GroupAsset).ObjectInfo.Name);
            if (typeDesignAsset == null)
            {
                return;
            }
            NodeRelationship typeNodeRelationship = element.Asset.ChildNodes.ToList().Find(node => node.Node.Id == typeDesignAsset.Id && node.Relationship is ReferenceRelationship relationship && relationship.Type is { Value: true });
            if (typeNodeRelationship != null)
            {
                element.Asset.ChildNodes.Remove(typeNodeRelationship);
            }
            RemoveBidirectionalParentRelationship(typeDesignAsset, element.Asset);
        }

        private void RemoveBidirectionalParentRelationship(Node childAsset, Node parentAsset)
        {
            NodeRelationship parentNodeRelationship = childAsset.ParentNodes.ToList().Find(node => node.Node.Id == parentAsset.Id && node.Relationship is ReferenceRelationship);
            if (parentNodeRelationship != null)
            {
                childAsset.ParentNodes.Remove(parentNodeRelationship);
            }
        }

        #endregion

        #region GeometryOperations
        /// <summary>
        /// Gets the geometry of provided elements in an Autodesk.DataExchange.Models.ElementGeometry format
        /// The graphics data is cached in a local user directory         
        /// </summary>
        /// <param name="elements">Collection of <see cref="Element"/> whose geometry is to be extracted.</param>
        /// <param name="cancellationToken">Token used to stop the optional cancellation of the asynchronous work while getting element geometries. Default is CancellationToken.None.</param>
        /// <param name="geometryOutputOptions">Options used to control geometry retrieval. When null (default), the full list of geometry is downloaded.</param>
        /// <returns>
        /// A dictionary mapping the <see cref="Element"/> to an IEnumerable of <see cref="ElementGeometry"/>.
        /// </returns>
        public async Task<Dictionary<Element, IEnumerable<ElementGeometry>>> GetElementGeometriesAsync(IEnumerable<Element> elements, CancellationToken cancellationToken = default, GeometryOutputOptions geometryOutputOptions = null)
        {
            Metrics.StartTracking(nameof(GetElementGeometriesAsync), null);

            // Get geometry assets
            Dictionary<Element, IEnumerable<string>> elementVsGeomAssetsIds = new Dictionary<Element, IEnumerable<string>>();
            Dictionary<string, GeometryAsset> geometryAssetsForInputElements = new Dictionary<string, GeometryAsset>();

            foreach (var element in elements)
            {
                var designAssets = element.Asset.ChildNodes
                        .Where(nodeRel =>
                                (nodeRel.Relationship is ReferenceRelationship relationship)
                                && (relationship.ModelStructure?.Value ?? false)
                                )
                        .Select(item => item.Node)
                        .OfType<DesignAsset>();

                if (designAssets != null)
                {
                    var geometryAssets = designAssets.SelectMany(asset => asset.GetChildrenByType<GeometryAsset>()).ToList();
                    IEnumerable<string> geometryAssetsIds = geometryAssets.Select(item => item.Id);
                    elementVsGeomAssetsIds.Add(element, geometryAssetsIds);

                    foreach (var geoAsset in geometryAssets)
                    {
                        if (!geometryAssetsForInputElements.ContainsKey(geoAsset.Id))
                            geometryAssetsForInputElements.Add(geoAsset.Id, geoAsset);
                    }
                }
            }

            this.geometryOutputOptions = geometryOutputOptions;
            var result = await GetElementGeometriesByGeometryAssetsAsync(geometryAssetsForInputElements, elementVsGeomAssetsIds, cancellationToken).ConfigureAwait(false);
            Metrics.StopTracking(nameof(GetElementGeometriesAsync), null);

            return result;
        }

        private async Task<Dictionary<Element, IEnumerable<ElementGeometry>>> GetElementGeometriesByGeometryAssetsAsync(Dictionary<string, GeometryAsset> geometryAssetsForInputElements,
            Dictionary<Element, IEnumerable<string>> elementGeomMapping,
            CancellationToken cancellationToken)
        {
            var geometryAssets = geometryAssetsForInputElements.Values;

            Metrics.StartTracking(nameof(GetElementGeometriesByGeometryAssetsAsync), null);


            // get geometryElements
            var elementGeometries = await GetGeometriesByGeometryAssets(geometryAssets, cancellationToken, geometryAssetsForInputElements).ConfigureAwait(false);

            Metrics.StopTracking(nameof(GetElementGeometriesByGeometryAssetsAsync), null);
            
                    

            return elementGeomMapping.ToDictionary(elementToGeometryAssetsId => elementToGeometryAssetsId.Key,
                elementToGeometryAssetsId => elementToGeometryAssetsId.Value.SelectMany(geometryAssetId =>
                    elementGeometries.Where(elementGeometry => elementGeometry.GeometryAsset.Id == geometryAssetId)));
            
        }

        private string GetFilePathToGeometryForLocalGeometryAsset(GeometryAsset geometryAsset)
        {
            switch (geometryAsset.Geometry.Geometry.Type)
            {
                case GeometryType.BREP:
                case GeometryType.MESHOBJECT:
                    return GetFilePathForGeometryAssetFromGeometryAssetFilepathMapping(geometryAsset, exchangeData.UnsavedGeometryMapping);
                case GeometryType.CustomGeometry:
                    return GetFilePathForGeometryAssetFromGeometryAssetFilepathMapping(geometryAsset, exchangeData.UnsavedCustomGeometryMapping);
                default:
                    return null;
            }
        }

        private string GetFilePathForGeometryAssetFromGeometryAssetFilepathMapping(GeometryAsset geometryAsset,
            Dictionary<string, string> unsavedGeometryFileToGeometryAssetMapping)
        {
     

            if(unsavedGeometryFileToGeometryAssetMapping != null && unsavedGeometryFileToGeometryAssetMapping.ContainsKey(geometryAsset.Id))
            {
                unsavedGeometryFileToGeometryAssetMapping.TryGetValue(geometryAsset.Id, out string geomFilePath);
                return geomFilePath;
            }

            return null; 
        }

        /// <summary>
        /// Get Asset info to convert to geometry
        /// </summary>
        /// <param name="geometryAsset"></param>
        /// <param name="binaryAssetFilePath"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<AssetInfo> GetAssetInfoForGeometryAsset(GeometryAsset geometryAsset, string binaryAssetFilePath, CancellationToken cancellationToken)
        {
            Metrics.StartTracking(nameof(GetAssetInfoForGeometryAsset), null);
            cancellationToken.ThrowIfCancellationRequested();

            // fetch bytes
            byte[] binaryData = await geometryCacheHelper
                .FetchBinaryFromRangeAsync(geometryAsset.BinaryReference.Start, geometryAsset.BinaryReference.End, binaryAssetFilePath)
                .ConfigureAwait(false);

            if ((binaryData == null) || (binaryData.LongLength == 0))
            {
                return new AssetInfo();
            }

            // Create asset info to read intermediate geometry
            AssetInfo assetInfo = exchangeClient.CreateAssetInfoForGeometryAsset(geometryAsset);

            // Parse the binary data to intermediate geometry
            byte[] intermediateGeometry = exchangeClient.ParseGeometryAssetBinaryToIntermediateGeometry(assetInfo, geometryAsset, binaryData);

            // Create a file in local cahce to store the intermediate geometry - if is not available.
            var fileName = Path.GetFileNameWithoutExtension(binaryAssetFilePath);
            HashUtilities hashUtilities = new HashUtilities();

            var outputPath = hashUtilities.GetHash(fileName + geometryAsset.BinaryReference.Start.ToString() + geometryAsset.BinaryReference.End.ToString());
            if (intermediateGeometry != null && intermediateGeometry.Length > 0)
            {
                string intermediateOutputFileExtension =
                    geometryAsset.Geometry.Geometry.Type == GeometryType.BREP ? ".smb" : ".ttmesh";

                assetInfo.Path = await geometryCacheHelper.SaveGeometryBinaryAsFileAtSpecifiedDirectory(intermediateGeometry, outputPath, intermediateOutputFileExtension, exchangeClient.WorkSpaceUserGeometryPath, cancellationToken, this.exchangeData.ExchangeID).ConfigureAwait(false);
            }

            if (geometryOutputOptions != null && geometryOutputOptions.MeshOutputFormat == MeshOutputFormat.Mesh && geometryAsset.Geometry.Geometry.Type == GeometryType.MESHOBJECT)
            {
                assetInfo.Geometry = new Mesh();
            }

            Metrics.StopTracking(nameof(GetAssetInfoForGeometryAsset), null);

            return assetInfo;
        }

        private async Task<string> GetGeometryAssetFilePathFromBinaryFilePath(GeometryAsset geometryAsset,
            string binaryAssetFilePath,
            CancellationToken cancellationToken)
        {
            byte[] binaryData = await geometryCacheHelper.FetchBinaryFromRangeAsync(geometryAsset.BinaryReference.Start, geometryAsset.BinaryReference.End, binaryAssetFilePath).ConfigureAwait(false);
            return await geometryCacheHelper.SaveGeometryBinaryAsFileAtSpecifiedDirectory(binaryData, geometryAsset.Id, geometryAsset.Geometry.Geometry.FileExtension, exchangeClient.WorkSpaceUserGeometryPath, cancellationToken, this.exchangeData.ExchangeID).ConfigureAwait(false);
        }

        private async Task<ElementGeometry> GetGeometryForCustomGeometry(GeometryAsset geometryAsset,
                string binaryAssetFilePath, bool isCreateRenderStyle,
                CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            Metrics.StartTracking(nameof(GetGeometryForCustomGeometry), null);

            try
            {
                string filePath = await this.GetGeometryAssetFilePathFromBinaryFilePath(geometryAsset, binaryAssetFilePath, cancellationToken).ConfigureAwait(false);
                if (string.IsNullOrEmpty(filePath))
                {
                    string error = "File path is null or empty when trying to get geometry for geometry asset with id " + geometryAsset.Id + ".";
                    Logging.logger.Error(error, "GetElementGeometriesByGeometryAssets");
                    throw new ArgumentNullException(nameof(filePath), error);
                }
                GeometryFormat geometryFormat = geometryAsset.Geometry.Geometry.GeometryFormat;

      
                return CreateFileGeometry(geometryAsset, filePath, geometryFormat, 
                        GetGeometryAssetRenderStyle(geometryAsset), 
                        isCreateRenderStyle);
            }
            catch (Exception e)
            {
                string errorMessage = "Exception occured while getting geometry for geometry asset with id " + geometryAsset.Id + ".";
                Logging.logger.Error(errorMessage, "GetElementGeometriesByGeometryAssets");
                throw new GeometryDownloadException(errorMessage, e.InnerException);
            }
            finally
            {
                Metrics.StopTracking(nameof(GetGeometryForCustomGeometry), null);
            }
        }

        private PrimitiveGeometry CreatePrimitiveGeometryForGeomAssetWithRenderStyle(GeometryAsset geometryAsset, RenderStyle renderStyle)
        {
            Metrics.StartTracking(nameof(CreatePrimitiveGeometryForGeomAssetWithRenderStyle), null);
                var geometryWrapper = geometryAsset.Geometry.Geometry;
                var geometry = geometryWrapper.GetGeometryObjectOfType(geometryWrapper.Type);

                try
                {
                    ObjectFactory.ToIOObject(geometry).Parse(geometryWrapper.GeometryJson);
                    return CreatePrimitiveGeometry(geometryAsset, geometry, renderStyle);
                }
                catch (JSONParseException ex)
                {
                    Logging.logger.Error($"Autodesk.GeometryPrimitives Parse function threw an error: {ex.Message} AssetId: {geometryAsset.Id}, Stacktrace: {ex.StackTrace}",
                        nameof(CreatePrimitiveGeometryForGeomAssetWithRenderStyle));

                }
                finally
                {
                    Metrics.StopTracking(nameof(CreatePrimitiveGeometryForGeomAssetWithRenderStyle), null);
                }

            return null; // The geometry could not be parsed
        }
        
        internal async Task<List<BinaryDownloadResponseItem>> GetBatchedBinaryDownloadResponseList(List<GeometryAsset> geometryAssets)
        {
            try
            {
                const int batchSize = 25; // define the batch size here as 25

                List<BinaryDownloadResponseItem> responseList = new List<BinaryDownloadResponseItem>();
                BinaryDownloadBatchRequest requestBody = new BinaryDownloadBatchRequest();
                requestBody.Binaries = new List<BinaryDownloadRequestItem>();

                for (int i = 0; i < geometryAssets.Count; i++)
                {
                    var geometryAsset = geometryAssets[i];
                    if (geometryAsset.BinaryReference != null && !requestBody.Binaries.Any(bref => bref.Id == geometryAsset.BinaryReference.Id))
                    {
                        if (geometryAsset.BinaryReference != null)
                        {
                            requestBody.Binaries.Add(new BinaryDownloadRequestItem { Id = geometryAsset.BinaryReference.Id });
                        }
                    }

                    // Make the request when we reach the batch size or the end of the collection
                    if (requestBody.Binaries.Count % batchSize == 0 || i == geometryAssets.Count - 1)
                    {
                        if (requestBody.Binaries.Count == 0)
                        {
                            Logging.logger.Debug(nameof(GetBatchedBinaryDownloadResponseList), "Brep Geometry Assets without a Binary Reference encountered. This scenario should not happen in a connector environment since this is only possible when attempting to download binaries from an exchange that was created on the same instance.");
                            continue;
                        }

                        BinaryDownloadBatchResponse batchResponse = null;

                        if (client is Client DXClient)
                        {
                            batchResponse = await DXClient.GetBinaryAssetDownloadInfoAsync(this.ExchangeData.ExchangeIdentifier.CollectionId, this.ExchangeData.ExchangeID, requestBody).ConfigureAwait(false);
                        }

                        if (batchResponse != null)
                        {
                            responseList.AddRange(batchResponse.Binaries);
                        }

                        requestBody.Binaries.Clear();
                    }
                }

                return responseList;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Logging.logger?.Error(ex);
                throw;
            }
            
        }

        private static RenderStyle GetRenderStyleFromRenderStyleAsset(RenderStyleAsset renderStyleAsset)
        {
            if (renderStyleAsset == null)
            {
                return null;
            }

            string materialname = renderStyleAsset.ObjectInfo.Name;
            RGBA diffuseColor = new RGBA(renderStyleAsset.DiffuseColor.Red,
                renderStyleAsset.DiffuseColor.Green,
                renderStyleAsset.DiffuseColor.Blue,
                renderStyleAsset.DiffuseColor.Alpha);
            double transparency = 1;

            if(renderStyleAsset.Transparency != null)
            {
                transparency = renderStyleAsset.Transparency.Value;
            }
            else
            {
                Logging.logger.Information("Transparency is null for Render style asset (" + renderStyleAsset.Id + ")", nameof(GetRenderStyleFromRenderStyleAsset));
            }

            return new RenderStyle(materialname, diffuseColor, transparency);
        }

        private RenderStyle GetGeometryAssetRenderStyle(GeometryAsset geometryAsset)
        {
            RenderStyle renderStyle = null;

            try
            {
                RenderStyleAsset renderStyleAsset = geometryAsset.GetChildrenByType<RenderStyleAsset>().FirstOrDefault();
                if (renderStyleAsset!= null)
                {
                    renderStyle = GetRenderStyleFromRenderStyleAsset(renderStyleAsset);
                }
            }
            catch (Exception e)
            {
                throw new Exception($"Error in converting RenderStyleAsset to RenderStyle", e);
            }

            return renderStyle;
        }

        private static List<RenderStyle> GetRenderStylesFromGeometryAsset(GeometryAsset geometryAsset)
        {
            var renderStyles = new List<RenderStyle>();
            try
            {
                var renderStyleAssets = geometryAsset.GetChildrenByType<RenderStyleAsset>();
                if(renderStyleAssets != null)
                {
                    foreach(var renderStyleAsset in renderStyleAssets)
                    {
                        renderStyles.Add(GetRenderStyleFromRenderStyleAsset(renderStyleAsset));
                    }
                }
            }
            catch(Exception ex) when (ex is ArgumentOutOfRangeException || ex is ArgumentNullException || ex is OverflowException)
            {
                throw new Exception($"Error in converting RenderStyleAsset to RenderStyle", ex);
            }

            return renderStyles;
        }

        /// <summary>
        /// Stores the given geometry into the exchange
        /// </summary>
        /// <param name="element">The element for which the geometry is to be set.</param>
        /// <param name="geometryList">The list of <see cref="ElementGeometry" /> containing the geometry and metadata (units, Id, etc.) to set.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void SetElementGeometry(Element element, List<ElementGeometry> geometryList)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element", "Element cannot be null.");
            }

            if (geometryList == null)
            {
                throw new ArgumentNullException("geometryList", "Geometry list cannot be null.");
            }

            // Currently, geometry nesting is not supported, geometries will get added directly under the design asset

            var designAsset = element.asset.ChildNodes
                .Where(nodeRel =>
                        (nodeRel.Relationship is ReferenceRelationship relationship)
                        && (relationship.ModelStructure?.Value ?? false)
                        )
                .Select(item => item.Node)
                .OfType<DesignAsset>().FirstOrDefault();
            
            if (designAsset != null)
            {
                // Delete any existing geometry
                DeleteGeometrySubtrees(designAsset);
            }

            foreach(var geometry in geometryList)
            {
                var geometryAddedToRootAsset = true;
                // Check if the provided geometry is pre-existing, If so just tag the existing asset as modified
                BaseAsset geomAsset = exchangeData.GetAssetById(geometry.Id);

                if (geomAsset == null)
                {
                    // Geometry does not exist - Construct and add the provided geometry to existing or new design asset
                    geomAsset = new GeometryAsset();
                    (geomAsset as GeometryAsset).SetId(geometry.Id);
                    (geomAsset as GeometryAsset).LengthUnit = geometry.LengthUnit;
                    (geomAsset as GeometryAsset).DisplayLengthUnit = geometry.DisplayLengthUnit;
                    (geomAsset as GeometryAsset).DisplayAngleUnit = geometry.DisplayAngleUnit;

                    // Update the transformation
                    (geomAsset as GeometryAsset).Transformation = new Transformation
                    {
                        MatrixRepresentation = new Matrix4d { Elements = new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 } }
                    };

                    if (geometry?.GeometryAsset?.Parameters != null 
                        && geometry.GeometryAsset.Parameters.Any())
                    {
                        (geomAsset as GeometryAsset).Parameters = new List<SchemaObjects.Components.Parameter>(geometry.GeometryAsset.Parameters);                       
                    }

                    exchangeData.Add(geomAsset);

                    // Populate geometry info based on the type
                    geomAsset.ObjectInfo = new Component();
                    if (geometry is FileGeometry file && !string.IsNullOrEmpty(file.FilePath))
                    {
                        GeometryFormat format = file._geometryFormat;
                        GeometryType type = GeometryType.BREP;

                        if (IsBrepMeshGeometry(format))
                        {
                            if (format == GeometryFormat.OBJ)
                            {
                                type = GeometryType.MESHOBJECT;
                            }

                            GeometryWrapper geometryWrapper = new GeometryWrapper(type, format);
                            (geomAsset as GeometryAsset).Geometry = new GeometryComponent { Geometry = geometryWrapper };
                            geomAsset.ObjectInfo.Name = Path.GetFileNameWithoutExtension(file.FilePath);                           
                            exchangeData.SetBRepGeometryByAsset(
                               (GeometryAsset)geomAsset, file.FilePath);
                                                        
                            RenderStyleAsset renderStyleAsset = exchangeClient.GetRenderStyleAsset(exchangeData, geometry.RenderStyle);
                            if (renderStyleAsset != null
                                && !exchangeData.UserInputRenderStyleAssets.ContainsKey(geomAsset.Id))
                            {
                                exchangeData.UserInputRenderStyleAssets.Add(geomAsset.Id, renderStyleAsset);
                            }

                            geometryAddedToRootAsset = false;
                        }
                        else
                        {
                            CustomGeometryWrapper geometryWrapper = new CustomGeometryWrapper();
                            geometryWrapper.SetGeometryWrapperData(format);
                            (geomAsset as GeometryAsset).Geometry = new GeometryComponent { Geometry = geometryWrapper };
                            geomAsset.ObjectInfo.Name = Path.GetFileNameWithoutExtension(file.FilePath);
                            exchangeData.SetCustomGeometryByAsset(
                               (GeometryAsset)geomAsset, file.FilePath);
                        }
                    }

                    var primitiveGeometry = geometry as PrimitiveGeometry;
                    if (primitiveGeometry != null && primitiveGeometry.Geometry is Geometry geometryData)
                    {
                        var json = ObjectFactory.ToIOObject(geometryData).ToJSON(false).ToString();
                        var geometryWrapper = new GeometryWrapper(){GeometryJson = json};
                        geometryWrapper.SetType(geometryData);
                        (geomAsset as GeometryAsset).Geometry = new GeometryComponent { Geometry = geometryWrapper};
                        var geometryType = geometryData.GetType();
                        geomAsset.ObjectInfo.Name = Path.GetFileNameWithoutExtension(geometryType.Name);
                    }

                    var meshGeometry = geometry as MeshGeometry;
                    if (meshGeometry != null && meshGeometry.Mesh is Mesh mesh)
                    {
                        var geometryWrapper = new GeometryWrapper(GeometryType.MESHOBJECT);
                        (geomAsset as GeometryAsset).Geometry = new GeometryComponent { Geometry = geometryWrapper };
                        geomAsset.ObjectInfo.Name = meshGeometry.Name;
                        exchangeData.SetMeshObjectGeometryByAsset((GeometryAsset)geomAsset, mesh);
                    }

                    // find or create the design asset - only if we haven't already added the geometry to an existing design asset.
                    if (designAsset == null)
                    {
                        designAsset = new DesignAsset();
                        var sourceId = element.Id;
                        if (!string.IsNullOrEmpty(element.Category))
                        {
                            if (string.IsNullOrEmpty(element.Family) && string.IsNullOrEmpty(element.Type))
                            {
                                sourceId = element.Id ?? "";
                            }
                            else if (string.IsNullOrEmpty(element.Family) || string.IsNullOrEmpty(element.Type))
                            {
                                sourceId = element.Category + "_" + element.Id;
                            }
                            else
                            {
                                sourceId = element.Category + "_" + element.Family + "_" + element.Type + "_" + element.Id;
                            }
                        }
                        designAsset.ObjectInfo = new Component()
                        {
                            Name = sourceId,
                        };
                        designAsset.LengthUnit = element.Asset.LengthUnit;
                        designAsset.DisplayLengthUnit = element.Asset.DisplayLengthUnit;
                        exchangeData.Add(designAsset);
                        element.Asset.AddChild(designAsset, new ReferenceRelationship
                        {
                            ModelStructure = new ModelStructure
                            {
                                Value = true,
                            }
                        });
                    }
                    designAsset.AddChild(geomAsset, new ContainmentRelationship());
                }
                else if (!(geomAsset is GeometryAsset))
                {
                    throw new Exception("Id specified by the geometry " + geometry.Id + " is a non Geometry Asset. Asset Details - " + geomAsset.GetType().Name);
                }

                // If the file geometry is a pre-existing geometry or if the primitive geometry is null - and the geometry asset has a designasset as its parent- get the parent design asset - else add geometry to the same design asset.
                // This is to take care of two cases, 1. where a geometry id is reused, then the geometry is added to the same design asset of the pre-existing geometry, 2. When a geometry has a design asset parent (deleted/ non-shared)
                if (designAsset == null)
                {
                    designAsset = geomAsset.Parent.Find(x => x.Children.Any(ds => ds.Id == geomAsset.Id)) as DesignAsset;
                    if (element.Asset.Children.Find(da => da.Id == designAsset.Id) == null)
                    {
                        element.Asset.AddChild(designAsset, new ReferenceRelationship
                        {
                            ModelStructure = new ModelStructure
                            {
                                Value = true,
                            }
                        });
                    }
                }

                //Add style only for the first occurrence of the geometry
                if (geometryAddedToRootAsset)
                {
					exchangeClient.AddRenderStyleToGeometryAsset(exchangeData, (GeometryAsset)geomAsset, geometry.RenderStyle);
                }              
            }

            this.SetAssetAsModified(designAsset);
        }

        #endregion

        /// <summary>
        /// Creates a reference to design data the element refers to
        /// </summary>
        /// <param name="referenceElement">The element for which the reference to a design is created.</param>
        /// <param name="designName">The name of the design that needs to be instantiated.</param>
        /// <param name="designId">The id of the design that needs to be instantiated.</param>
        /// <returns>Instance of <see cref="Design"/> or exception is thrown.</returns>
        /// <exception cref="ArgumentNullException">When a design reference is null.</exception>
        /// <exception cref="ArgumentException">When a design reference cannot be instantiated for the provided element.</exception>
        public IDesign CreateDesignRef(Element referenceElement, string designName, string designId)
        {
            var designRoot = ValidateDesignInputs(referenceElement, designName, designId);
            designRoot.ObjectInfo = new Component() { Name = designName, SourceId = designId };
            return new Design(designRoot);
        }

        private DesignAsset ValidateDesignInputs(Element referenceElement, string designName, string designId)
        {
            if (referenceElement == null)
            {
                throw new ArgumentNullException(nameof(referenceElement));
            }

            if (string.IsNullOrEmpty(designName))
            {
                throw new ArgumentNullException(nameof(designName));
            }

            if (string.IsNullOrEmpty(designId))
            {
                throw new ArgumentNullException(nameof(designId));
            }

            if (exchangeData.GetAssetsByType<DesignAsset>().Where(asset => asset.ObjectInfo.Name == designName || asset.ObjectInfo.SourceId == designId).Any())
            {
                throw new ArgumentException($"Design with name '{designName}' or Id '{designId}' already exists.");
            }

            var designRoot = referenceElement.Asset.ChildNodes
                            .Where(nodeRel =>
                                 (nodeRel.Relationship is ReferenceRelationship relationship)
                                 && (relationship.ModelStructure?.Value ?? false)
                                 )
                            .Select(item => item.Node)
                            .OfType<DesignAsset>()
                            .FirstOrDefault();

            if (designRoot == null)
            {
                throw new ArgumentException("Element does not contain any geometry or model hierarchy");
            }

            return designRoot;
        }

        /// <summary>
        /// Gets a Design instance from the element which references the design.
        /// Returns null if no element id is given.
        /// </summary>
        /// <param name="elementID">Id of the element</param>
        /// <returns>Instance of <see cref="Design"/> or null.</returns>
        public IDesign GetDesign(string elementID)
        {
            if (!string.IsNullOrEmpty(elementID))
            {
                var designRoot = GetElementById(elementID).Asset.ChildNodes
                            .Where(nodeRel =>
                                 (nodeRel.Relationship is ReferenceRelationship relationship)
                                 && (relationship.ModelStructure?.Value ?? false)
                                 )
                            .Select(item => item.Node)
                            .OfType<DesignAsset>().FirstOrDefault();

                return new Design(designRoot);

            }
            return null;
        }

        /// <summary>
        /// Gets a list of elements that instantiate this design
        /// </summary>
        /// <param name="design">The input design for which all the instances are to be found.</param>
        /// <returns>A collection of <see cref="Element"/> or an empty collection if no elements in instantiate the given design.</returns>
        public IEnumerable<Element> GetDesignInstances(IDesign design)
        {
            return Elements.Where(element => element.Asset.ChildNodes
                            .Any(nodeRel =>
                                 (nodeRel.Relationship is ReferenceRelationship relationship)
                                 && ((relationship.ModelStructure?.Value ?? false) && (nodeRel.Node is DesignAsset instance) && instance.Id == (design as Design).DesignRoot.Id
                                     )));
        }

        /// <summary>
        /// Gets a list of elements that instantiate a design by its id
        /// </summary>
        /// <param name="designId">Design id</param>
        /// <returns>IEnumerable of <see cref="Element"/></returns>
        public IEnumerable<Element> GetDesignInstancesById(string designId)
        {
            if (string.IsNullOrEmpty(designId))
            {
                throw new ArgumentNullException("designId", "Design Id cannot be null or empty.");
            }

            return Elements.Where(element => element.Asset.ChildNodes
                            .Any(nodeRel =>
                                 (nodeRel.Relationship is ReferenceRelationship relationship)
                                 && (relationship.ModelStructure?.Value ?? false)
                                 && (nodeRel.Node is DesignAsset instance)
                                 && instance?.ObjectInfo?.SourceId == designId));
        }

        /// <summary>
        /// Gets a list of elements that instantiate a design by its name
        /// </summary>
        /// <param name="designName">Design name</param>
        /// <returns>IEnumerable of <see cref="Element"/></returns>
        public IEnumerable<Element> GetDesignInstancesByName(string designName)
        {
            if (string.IsNullOrEmpty(designName))
            {
                throw new ArgumentNullException("designName", "Design Name cannot be null or empty.");
            }

            return Elements.Where(element => element.Asset.ChildNodes
                            .Any(nodeRel =>
                                 (nodeRel.Relationship is ReferenceRelationship relationship)
                                 && (relationship.ModelStructure?.Value ?? false)
                                 && (nodeRel.Node is DesignAsset instance)
                                 && instance?.ObjectInfo?.Name == designName));
        }

        /// <summary>
        /// Instantiates a design reference into the exchange
        /// </summary>
        /// <param name="designReference">design to be instantiated</param>
        /// <param name="instantiatingElement">The element that has to instantiate the designReference.</param>
        /// <exception cref="ArgumentNullException">When the design or intantiatingElement are null.</exception>
        /// <exception cref="InvalidOperationException">When a design has already been instantiated for the instantiating element.</exception>
        public void InstantiateDesign(IDesign designReference, Element instantiatingElement)
        {
            ValidateDesign(designReference);

            if (instantiatingElement == null)
            {
                throw new ArgumentNullException(nameof(instantiatingElement));
            }

            var designRoot = instantiatingElement.Asset.ChildNodes
                            .Where(nodeRel =>
                                 (nodeRel.Relationship is ReferenceRelationship relationship)
                                 && (relationship.ModelStructure?.Value ?? false)
                                 )
                            .Select(item => item.Node)
                            .OfType<DesignAsset>().FirstOrDefault();

            if (designRoot == null)
            {
                instantiatingElement.Asset.AddChild((designReference as Design).DesignRoot, new ReferenceRelationship
                {
                    ModelStructure = new ModelStructure
                    {
                        Value = true,
                    }
                });
            }
            else
            {
                throw new InvalidOperationException("Element already contains a design, which will get overwritten");
            }
        }

        private void ValidateDesign(IDesign designReference)
        {
            if (designReference == null)
            {
                throw new ArgumentNullException(nameof(designReference));
            }

            var designRoot = (designReference as Design).DesignRoot;

            if (designRoot == null || exchangeData.GetAssetById(designRoot.Id) == null)
            {
                throw new ArgumentNullException(nameof(designReference), "Invalid Design. The Design has been probably been deleted or does not exist");
            }
        }

        private void DeleteGeometrySubtrees(DesignAsset designAsset)
        {
            if (designAsset != null && designAsset.Status != Status.Deleted && designAsset.Status != Status.DeletedLocal)
            {
                // Non-shared child geometries have a parent relationship explicitly on them.
                // Shared geometries hold a reference to their parent design assets, and hence don't have a parent relationship explicitly on them.
                // Therefore, geometries which are shared under multiple design models do not get deleted.
                var geometryAssets = designAsset.ChildNodes
                            .Where(nodeRel =>
                                    nodeRel.Relationship is ContainmentRelationship)
                            .Select(item => item.Node)
                            .OfType<GeometryAsset>()
                            .Where(asset => asset.Parent.Count == 1);

                DeleteGeometryAndRenderStyleAssets(geometryAssets);
            }
        }

        private bool IsBrepMeshGeometry(GeometryFormat fileFormat)
        {
            return fileFormat switch
            {
                GeometryFormat.STP or GeometryFormat.OBJ or GeometryFormat.IFC => true,
                _ => false
            };
        }   

        /// <summary>
        /// Create the FileGeometry to hold the given file Path 
        /// </summary>
        /// <param name="properties">An instance of the <see cref="GeometryProperties"/> which helps to create the FileGeometry. </param>
        /// <returns>Instance of <see cref="FileGeometry"/> </returns>
        /// <exception cref="ArgumentNullException">When <see cref="GeometryProperties"/> is null</exception>
        /// <exception cref="ArgumentException">When GeometryProperties is an invalid argument</exception>
        public static FileGeometry CreateFileGeometry(GeometryProperties properties)
        {
            if (properties == null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            if (!properties.IsFileBasedGeometry() && !properties.isMesh() && properties.Format != GeometryFormat.OBJWithMTL)
            {
                throw new ArgumentException("Invalid GeometryProperties");
            }

            return CreateFileGeometry(new GeometryAsset
            {
                LengthUnit = properties.Units.LengthUnit,
                DisplayLengthUnit = properties.Units.DisplayLengthUnit,  
                DisplayAngleUnit = properties.Units.DisplayAngleUnit,
            }, properties.FilePath, properties.Format, properties.RenderStyle, false);
        }

        /// <summary>
        /// Create the MeshGeometry to hold the given Mesh Geometry 
        /// </summary>
        /// <param name="properties">An instance of the <see cref="GeometryProperties"/> which helps to create the MeshGeometry. </param>
        /// <returns>Instance of <see cref="MeshGeometry"/> </returns>
        /// <exception cref="ArgumentNullException">When <see cref="GeometryProperties"/> is null</exception>
        /// <exception cref="ArgumentException">When GeometryProperties is an invalid argument</exception>
        public static MeshGeometry CreateMeshGeometry(GeometryProperties properties)
        {
            if (properties == null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            if (!properties.isMesh())
            {
                throw new ArgumentException("Invalid GeometryProperties");
            }

            return CreateMeshGeometry(new GeometryAsset
            {
                LengthUnit = properties.Units.LengthUnit,
                DisplayLengthUnit = properties.Units.DisplayLengthUnit,
                DisplayAngleUnit = properties.Units.DisplayAngleUnit,
            }, properties.Mesh, properties.MeshName);
        }

        /// <summary>
        /// Create the PrimitiveGeometry to hold the given geometry
        /// </summary>
        /// <param name="properties">An instance of the <see cref="GeometryProperties"/> which helps to create the PrimitiveGeometry.</param>
        /// <returns>Instance of <see cref="ElementGeometry"/>.</returns>
        /// <exception cref="ArgumentNullException">When <see cref="GeometryProperties"/> is null</exception>
        /// <exception cref="ArgumentException">When GeometryProperties is an invalid argument</exception>
        public static ElementGeometry CreatePrimitiveGeometry(GeometryProperties properties)
        {
            if (properties == null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            if (!properties.IsPrimitive())
            {
                throw new ArgumentException("Invalid GeometryProperties");
            }

            return CreatePrimitiveGeometry(new GeometryAsset
            {
                LengthUnit = properties.Units.LengthUnit,
                DisplayLengthUnit = properties.Units.DisplayLengthUnit,
                DisplayAngleUnit = properties.Units.DisplayAngleUnit,
            }, properties.Geometry, properties.RenderStyle);
        }

        internal static PrimitiveGeometry CreatePrimitiveGeometry(GeometryAsset geometryAsset,
            Geometry geometry,
            RenderStyle renderStyle)
        {
            return  new PrimitiveGeometry(geometryAsset)
            {
                Geometry = geometry,
                RenderStyle = renderStyle
            };
        }

        internal static MeshGeometry CreateMeshGeometry(GeometryAsset geometryAsset,
            Mesh mesh,
            string meshName)
        {
            return new MeshGeometry(geometryAsset, mesh, meshName);
        }

        internal static FileGeometry CreateFileGeometry(GeometryAsset geometryAsset,
            string filePath, GeometryFormat format,
            RenderStyle renderStyle,
            bool isCreateWhileDownload)
        {
            var renderStyles = new List<RenderStyle>();
            if (isCreateWhileDownload)
            {
                renderStyles = GetRenderStylesFromGeometryAsset(geometryAsset);
            }
            var fileGeometry = new FileGeometry(geometryAsset)
            {
                FilePath = filePath,
                _geometryFormat = format,
                RenderStyle = renderStyle,
            };

            if (isCreateWhileDownload)
            {
                fileGeometry.RenderStyles = renderStyles;
            }

            return fileGeometry;
        } 

        internal static FileGeometry CreateFileGeometry(GeometryAsset geometryAsset,
           string filePath, RenderStyle renderStyle)
        {         	
            return CreateFileGeometry(geometryAsset, filePath, GetGeometryFormat(Path.GetExtension(filePath), geometryAsset), renderStyle, false);
        }

        internal FileGeometry CreateFileGeometryWhileDownload(GeometryAsset geometryAsset,
           string filePath, RenderStyle renderStyle)
        {
            return CreateFileGeometry(geometryAsset, filePath, GetGeometryFormat(Path.GetExtension(filePath), geometryAsset), renderStyle, true);
        }

        private static GeometryFormat GetGeometryFormat(string extension, GeometryAsset geometryAsset)
        {            
            switch (extension)
            {
                case ".stp":
                case ".step":
                    return GeometryFormat.STP;
                case ".obj":
                    return GeometryFormat.OBJ;
                case ".ifc":
                    return GeometryFormat.IFC;
                default:
                    if (geometryAsset.Geometry.Geometry is CustomGeometryWrapper cgw)
                    {
                        return cgw.GeometryFormat;
                    }
                    break;
            }
            return GeometryFormat.Unknown;
        }

        /// <summary>
        /// Sets the viewable world coordinates in the root design asset of the exchange data.
        /// </summary>
        /// <param name="viewableWorldCoordinates">Instance of <see cref="ViewableWorldCoordinates"/> used to set in root design asset.</param>
        /// <exception cref="ArgumentNullException">When viewableWorldCoordinates is null</exception>
        public void SetViewableWorldCoordinates(ViewableWorldCoordinates viewableWorldCoordinates)
        {
            viewableWorldCoordinates.Validate();

            if (exchangeData.P_RootAsset is DesignAsset designAsset)
            {
                designAsset.CoordinateSystemVector = new CoordinateSystemVector();
                designAsset.CoordinateSystemVector.UpVector = viewableWorldCoordinates.UP;
                designAsset.CoordinateSystemVector.FrontVector = viewableWorldCoordinates.Front;
                designAsset.CoordinateSystemVector.NorthVector = viewableWorldCoordinates.North;
                SetAssetAsModified(designAsset);
            }
        }

        /// <summary>
        /// Gets viewable world coordinates present in the root design asset of an exchange data.
        /// </summary>
        /// <returns>Instance of <see cref="ViewableWorldCoordinates"/></returns>
        public ViewableWorldCoordinates GetViewableWorldCoordinates()
        {
            if (exchangeData.P_RootAsset is DesignAsset designAsset)
            {
                var coordinateSystemVector = designAsset.CoordinateSystemVector;

                if (coordinateSystemVector is not null)
                {
                    return new ViewableWorldCoordinates
                    {
                        UP = coordinateSystemVector.UpVector,
                        Front = coordinateSystemVector.FrontVector,
                        North = coordinateSystemVector.NorthVector
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the geometryList into the root asset
        /// </summary>
        /// <param name="geometryList">An IEnumerable of <see cref="ElementGeometry"/></param>
        /// <param name="transformation">Instance of <see cref="Transformation"/>. Can be null if no transformation required.</param>
        /// 
        /// <exception cref="ArgumentNullException">When geometrylist is null</exception>
        /// <exception cref="InvalidOperationException">When root asset is not of type <see cref="DesignAsset"/></exception>     
        public void SetGeometries(IEnumerable<ElementGeometry> geometryList, Models.Components.Transformation transformation = null)
        {
            if (geometryList == null)
            {
                throw new ArgumentNullException(nameof(geometryList), "Geometry list cannot be null.");
            }

            if (exchangeData.RootAsset is not DesignAsset designAsset)
            {
                throw new InvalidOperationException("Root asset is not a DesignAsset.");               
            }

            Metrics.StartTracking(nameof(SetGeometries), null);
            DeleteGeometrySubtrees(designAsset);

            foreach (var geometry in geometryList)
            {
                var geometryAddedToRootAsset = true;
                // Check if the provided geometry is pre-existing, If so just tag the existing asset as modified
                BaseAsset geomAsset = exchangeData.RootAsset.Children.Find(geometryAsset => geometryAsset.Id == geometry.Id);

                if (geomAsset == null)
                {
                    // Geometry does not exist - Construct and add the provided geometry to existing or new design asset
                    geomAsset = new GeometryAsset();
                    (geomAsset as GeometryAsset).SetId(geometry.Id);
                    (geomAsset as GeometryAsset).LengthUnit = geometry.LengthUnit;
                    (geomAsset as GeometryAsset).DisplayLengthUnit = geometry.DisplayLengthUnit;
                    (geomAsset as GeometryAsset).DisplayAngleUnit = geometry.DisplayAngleUnit;
                    
                    if (transformation == null)
                    {
                        // Update the transformation
                        (geomAsset as GeometryAsset).Transformation = new Transformation
                        {
                            MatrixRepresentation = new Matrix4d { Elements = new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 } }
                        };
                    }
                    else
                    {
                        (geomAsset as GeometryAsset).Transformation = transformation._transformationSchema;
                    }

                    if (geometry?.GeometryAsset?.Parameters != null
                        && geometry.GeometryAsset.Parameters.Any())
                    {
                        (geomAsset as GeometryAsset).Parameters = new List<SchemaObjects.Components.Parameter>(geometry.GeometryAsset.Parameters);
                    }

                    if (!exchangeData.Contains(geomAsset))
                    {
                        exchangeData.Add(geomAsset);
                    }

                    // Populate geometry info based on the type
                    geomAsset.ObjectInfo = new Component();
                    if (geometry is FileGeometry file && !string.IsNullOrEmpty(file.FilePath))
                    {
                        GeometryFormat format = file._geometryFormat;
                        GeometryType type = GeometryType.BREP;

                        if (IsBrepMeshGeometry(format))
                        {
                            if (format == GeometryFormat.OBJ)
                            {
                                type = GeometryType.MESHOBJECT;
                            }

                            GeometryWrapper geometryWrapper = new GeometryWrapper(type, format);
                            (geomAsset as GeometryAsset).Geometry = new GeometryComponent { Geometry = geometryWrapper };
                            geomAsset.ObjectInfo.Name = Path.GetFileNameWithoutExtension(file.FilePath);
                            exchangeData.SetBRepGeometryByAsset(
                               (GeometryAsset)geomAsset, file.FilePath);

                            var renderStyleAsset = exchangeClient.GetRenderStyleAsset(exchangeData, geometry.RenderStyle);
                            if (renderStyleAsset != null && !exchangeData.UserInputRenderStyleAssets.ContainsKey(geomAsset.Id) && renderStyleAsset != null)
                            {
                                exchangeData.UserInputRenderStyleAssets.Add(geomAsset.Id, renderStyleAsset);
                            }

                            geometryAddedToRootAsset = false;
                        }
                        else
                        {
                            CustomGeometryWrapper geometryWrapper = new CustomGeometryWrapper();
                            geometryWrapper.SetGeometryWrapperData(format);
                            (geomAsset as GeometryAsset).Geometry = new GeometryComponent { Geometry = geometryWrapper };
                            geomAsset.ObjectInfo.Name = Path.GetFileNameWithoutExtension(file.FilePath);
                            exchangeData.SetCustomGeometryByAsset(
                               (GeometryAsset)geomAsset, file.FilePath);
                        }
                    }

                    var primitiveGeometry = geometry as PrimitiveGeometry;
                    if (primitiveGeometry != null && primitiveGeometry.Geometry is Geometry geometryData)
                    {
                        var json = ObjectFactory.ToIOObject(geometryData).ToJSON(false).ToString();
                        var geometryWrapper = new GeometryWrapper(){GeometryJson = json};
                        geometryWrapper.SetType(geometryData);
                        (geomAsset as GeometryAsset).Geometry = new GeometryComponent { Geometry = geometryWrapper };
                        geomAsset.ObjectInfo.Name = Path.GetFileNameWithoutExtension(geometryData.GetType().Name);
                    }

                    var meshGeometry = geometry as MeshGeometry;
                    if (meshGeometry != null && meshGeometry.Mesh is Mesh mesh)
                    {
                        var geometryWrapper = new GeometryWrapper(GeometryType.MESHOBJECT);
                        (geomAsset as GeometryAsset).Geometry = new GeometryComponent { Geometry = geometryWrapper };
                        geomAsset.ObjectInfo.Name = meshGeometry.Name;
                        exchangeData.SetMeshObjectGeometryByAsset((GeometryAsset)geomAsset, mesh);
                    }

                    designAsset.AddChild(geomAsset, new ContainmentRelationship());
                }
                                    
                else if (!(geomAsset is GeometryAsset))
                {
                    throw new Exception("Id specified by the geometry " + geometry.Id + " is a non Geometry Asset. Asset Details - " + geomAsset.GetType().Name);
                }

                //Add style only for the first occurrence of the geometry
                if (geometryAddedToRootAsset)
                {
					exchangeClient.AddRenderStyleToGeometryAsset(exchangeData, (GeometryAsset)geomAsset, geometry.RenderStyle);
                }

                this.SetAssetAsModified(designAsset);
                Metrics.StopTracking(nameof(SetGeometries), null);
            }
        }

        /// <summary>
        /// Gets known geometry at the root of the exchange
        /// </summary>
        /// <returns> IEnumerable of <see cref="ElementGeometry"/> </returns>
        public async Task<IEnumerable<ElementGeometry>> GetGeometriesAsync(CancellationToken cancellationToken = default)
        {
            Metrics.StartTracking("GetGeometriesAtRootAsync", null);
            IEnumerable<GeometryAsset> geometryAssets = exchangeData.RootAsset.GetChildrenByType<GeometryAsset>();

            var elementGeometries = await GetGeometriesByGeometryAssets(geometryAssets, cancellationToken).ConfigureAwait(false);
            Metrics.StopTracking("GetGeometriesAtRootAsync", null);
            
            return elementGeometries;
        }

        private void SetUpProgressStepForDownloadingGeometry(IProgressStep downloadExchangeDataStep, IEnumerable<GeometryAsset> geometryAssets)
        {
            try
            {
                //exchange assets to be downloaded
                int exchangeAssetCount = geometryAssets.Where(ga => ga.BinaryReference != null).Select(ga => ga.BinaryReference.Id).Distinct().Count();
                downloadExchangeDataStep.SubSteps = exchangeAssetCount + 3;
                downloadExchangeDataStep.UpdateProgress();
            }
            catch (Exception ex)
            {
                Logging.logger.Error("SetUpProgressStepForDownloadingGeometry - Unable to initialize :" + ex.Message, nameof(SetUpProgressStepForDownloadingGeometry));
            }
        }

        private async Task<IEnumerable<ElementGeometry>> GetGeometriesByGeometryAssets(
           IEnumerable<GeometryAsset> geometryAssets,
           CancellationToken cancellationToken,
           Dictionary<string, GeometryAsset> geometryAssetsForInputElements = null)
        {
            Dictionary<string, List<GeometryAsset>> binaryAssetIdsToBeDownloaded = new Dictionary<string, List<GeometryAsset>>();
            Dictionary<string, Task<string>> binaryAssetBinaryDownloadTasks = new Dictionary<string, Task<string>>();

            bool isCreateRenderSyle = true;

            List<ElementGeometry> primitiveElementGeometries = new List<ElementGeometry>();
            List<ElementGeometry> elementGeometries = new List<ElementGeometry>();
            List<Task<AssetInfo>> assetInfoTasks = new List<Task<AssetInfo>>();
            //Keep track of the geometry assets for which the geometry has already been kicked off. Reduces the geometry streaming
            List<string> cachedBinaryAssets = new List<string>();

            try
            {
                if (geometryAssetsForInputElements == null)
                {
                    geometryAssetsForInputElements = new Dictionary<string, GeometryAsset>();
                    foreach (var geoAsset in geometryAssets)
                    {
                        geometryAssetsForInputElements.Add(geoAsset.Id, geoAsset);
                    }
                }

                var downloadExchangeDataStep = client.ProgressStepsManager.GetProgressStep(ProgressStepId.DownloadExchangeData);
                if (downloadExchangeDataStep != null)
                {
                    SetUpProgressStepForDownloadingGeometry(downloadExchangeDataStep, geometryAssets);
                }

                string binaryAssetId;
                //Iterating over geometry data to be retrieved to split between all in transaction file and non in transaction file.
                foreach (var geometryAsset in geometryAssets)
                {                    
                    var geometryType = geometryAsset.Geometry?.Geometry?.Type;
                    if (!geometryType.HasValue)
                    {
                        throw new ArgumentNullException("Type", "Geometry type is null for geometry asset with id: " + geometryAsset.Id + ".");
                    }

                    if (geometryOutputOptions is not null && !geometryType.Value.IsGeometryTypeIncluded(geometryOutputOptions.GeometryFilters))
                    {
                        continue;
                    }

                    GeometryFormat geometryFormat = geometryAsset.Geometry?.Geometry != null ? geometryAsset.Geometry.Geometry.GeometryFormat : GeometryFormat.Unknown;

                    // If the geometry is downloaded from the same dll instance, the render style provided by the user is returned.
                    // Regular brep geometry (with files) has the style at the child node of the asset. Mesh Object is style is on this object 
                    var geometryAssetRenderStyle = this.GetGeometryAssetRenderStyle(geometryAsset);

                    switch (geometryType.Value)
                    {
                        case GeometryType.BREP:
                        case GeometryType.MESHOBJECT:
                        case GeometryType.CustomGeometry:
                            if (geometryAsset.BinaryReference == null) // File Geometry
                            {
                                if (ExchangeData.UnsavedMeshObjectGeometryMapping != null && ExchangeData.UnsavedMeshObjectGeometryMapping.ContainsKey(geometryAsset.Id))
                                {
                                    if (!ExchangeData.UnsavedMeshObjectGeometryMapping.ContainsKey(geometryAsset.Id))
                                    {
                                        continue;
                                    }

                                    var mesh = ExchangeData.UnsavedMeshObjectGeometryMapping[geometryAsset.Id];
                                    var meshGeometry = CreateMeshGeometry(geometryAsset, mesh, geometryAsset.ObjectInfo.Name);
                                    elementGeometries.Add(meshGeometry);
                                }
                                else
                                {
                                    string geometryFilePath = GetFilePathToGeometryForLocalGeometryAsset(geometryAsset);
                                    if (string.IsNullOrEmpty(geometryFilePath))
                                    {
                                        throw new ArgumentNullException("Id");
                                    }

                                    if(geometryAssetRenderStyle == null)
                                    {
                                        geometryAssetRenderStyle = exchangeData.UserInputRenderStyleAssets.ContainsKey(geometryAsset.Id) ? 
                                            GetRenderStyleFromRenderStyleAsset(exchangeData.UserInputRenderStyleAssets[geometryAsset.Id]) : null;
                                    }

                                    var geometry = CreateFileGeometry(geometryAsset, geometryFilePath, geometryFormat, 
                                            geometryAssetRenderStyle, isCreateRenderSyle);
                                    elementGeometries.Add(geometry);
                                }
                            }
                            else //Binary Geometry
                            {
                                string localGeometryFilePath;

                                if (geometryOutputOptions != null && geometryOutputOptions.MeshOutputFormat == MeshOutputFormat.Mesh && geometryType.Value == GeometryType.MESHOBJECT)
                                {
                                    localGeometryFilePath = string.Empty;
                                }
                                else
                                {
                                    localGeometryFilePath = geometryCacheHelper?.GetGeometryFileForGeometryAsset(geometryAsset, exchangeClient.WorkSpaceUserGeometryPath, exchangeData.ExchangeID); // File has been cached by the streaming thread
                                }

                                if (string.IsNullOrEmpty(localGeometryFilePath))
                                {
                                    binaryAssetId = geometryAsset.BinaryReference.Id;

                                    // Check if the binary asset file is already cached. If so, return the path to the file
                                    var binaryAssetFilePath = geometryCacheHelper?.GetBinaryFileForBinaryAsset(binaryAssetId, exchangeClient.WorkSpaceUserGeometryPath, exchangeData.ExchangeID);

                                    if (string.IsNullOrEmpty(binaryAssetFilePath))
                                    {
                                        // map of binary asset and all geom asset associated with it
                                        if (binaryAssetIdsToBeDownloaded.ContainsKey(binaryAssetId))
                                        {
                                            binaryAssetIdsToBeDownloaded.TryGetValue(binaryAssetId, out List<GeometryAsset> listOfGeomAsset);
                                            listOfGeomAsset.Add(geometryAsset);
                                        }
                                        else
                                        {
                                            binaryAssetIdsToBeDownloaded.Add(binaryAssetId, new List<GeometryAsset> { geometryAsset });
                                            binaryAssetBinaryDownloadTasks.Add(binaryAssetId, downloadGeometryHelper.DownloadAndCacheBinaryForBinaryAsset(exchangeData.ExchangeIdentifier, geometryAsset.BinaryReference, exchangeClient.WorkSpaceUserGeometryPath, cancellationToken).ContinueWith((t) =>
                                            {
                                                downloadExchangeDataStep?.UpdateProgress();
                                                if (t.Status == TaskStatus.RanToCompletion)
                                                    return t.Result;
                                                else
                                                    return t.GetAwaiter().GetResult();
                                            }));
                                        }
                                    }
                                    else
                                    {
                                        if (binaryAssetIdsToBeDownloaded.ContainsKey(binaryAssetId))
                                        {
                                            binaryAssetIdsToBeDownloaded.TryGetValue(binaryAssetId, out List<GeometryAsset> listOfGeomAsset);
                                            listOfGeomAsset.Add(geometryAsset);
                                        }
                                        else if (geometryType.Value != GeometryType.CustomGeometry)
                                        {
                                            assetInfoTasks.Add(GetAssetInfoForGeometryAsset(geometryAsset, binaryAssetFilePath, cancellationToken));
                                        }
                                        else
                                        {
                                            var geomElement = await GetGeometryForCustomGeometry(geometryAsset, binaryAssetFilePath, isCreateRenderSyle, cancellationToken);

                                            if(geomElement != null)
                                            {
                                                elementGeometries.Add(geomElement);
                                            }
                                        }

                                        // Since Streaming is out of scope of GetElementGeometries, we update the progress here in case the streaming won't kick off.
                                        // In the case the streaming is fired, the async operation completes during this loop if the streaming operation is faster
                                        // an can lead to a mark/unmark as complete of the progress step.
                                        if (cachedBinaryAssets.Contains(binaryAssetId))
                                        {
                                            continue;
                                        }
                                        cachedBinaryAssets.Add(binaryAssetId);

                                        downloadExchangeDataStep?.UpdateProgress();
                                    }
                                }
                                else
                                {
                                    var geometry = CreateFileGeometry(geometryAsset, localGeometryFilePath,
                                        geometryFormat, geometryAssetRenderStyle, isCreateRenderSyle);
                                    elementGeometries.Add(geometry);
                                }

                            }
                            break;
                        case GeometryType.Cylinder:
                        case GeometryType.Sphere:
                        case GeometryType.Torus:
                        case GeometryType.Primitive:
                        case GeometryType.DesignPoint:
                            {
                                var primitiveGeometry = CreatePrimitiveGeometryForGeomAssetWithRenderStyle(geometryAsset, geometryAssetRenderStyle);
                                if (primitiveGeometry != null)
                                {
                                    primitiveElementGeometries.Add(primitiveGeometry);
                                }
                            }
                            break;

                        default:
                            throw new NotSupportedException($"Geometry Asset with id: {geometryAsset.Id} has geometry type {geometryType} which is not supported.");
                    }
                }

                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    Metrics.StartTracking(nameof(DownloadGeometryHelper.DownloadAndCacheBinaryForBinaryAsset), null);
                    var allBinaryAssetsFilePathTask = Task.WhenAll(binaryAssetBinaryDownloadTasks.Values).ConfigureAwait(false);

                    // On cancellation, the following await will throw an OperationCanceledException
                    await allBinaryAssetsFilePathTask;
                }
                catch (OperationCanceledException)
                {
                    var error = "Operation canceled while downloading geometry for binary assets";
                    Logging.logger.Error(error, nameof(GetGeometriesByGeometryAssets));
                    throw;
                }
                catch (AggregateException aggregateEx)
                {
                    foreach (Exception ex in aggregateEx.InnerExceptions)
                    {
                        Logging.logger.Error(ex);
                    }
                    var errorMessage = "Exception(s) occured while downloading geometry for binary assets";
                    Logging.logger.Error(errorMessage, "GetElementGeometriesByGeometryAssets");
                    throw;
                }
                finally
                {
                    Metrics.StopTracking(nameof(DownloadGeometryHelper.DownloadAndCacheBinaryForBinaryAsset), null);
                }

                //Get all binary asset paths
                foreach (var kv in binaryAssetBinaryDownloadTasks)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    binaryAssetId = kv.Key;
                    string binaryPath = await binaryAssetBinaryDownloadTasks[binaryAssetId];

                    binaryAssetIdsToBeDownloaded.TryGetValue(binaryAssetId, out List<GeometryAsset> listOfGeomAsset);

                    foreach (var geomAsset in listOfGeomAsset)
                    {
                        if (geomAsset.Geometry.Geometry.Type != GeometryType.CustomGeometry)
                        {
                            assetInfoTasks.Add(GetAssetInfoForGeometryAsset(geomAsset, binaryPath, cancellationToken));
                        }
                        else
                        {
                            var geomElement = await GetGeometryForCustomGeometry(geomAsset, binaryPath, isCreateRenderSyle, cancellationToken).ConfigureAwait(false);

                            if(geomElement != null)
                            {
                                elementGeometries.Add(geomElement);
                            }
                        }
                    }
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Now, read all Assetinfos
                List<AssetInfo> assetInfos;
                try
                {
                    Metrics.StartTracking(nameof(GetAssetInfoForGeometryAsset), null);
                    var assetInfoTask = Task.WhenAll(assetInfoTasks).ConfigureAwait(false);
                    var assetInfosArray = await assetInfoTask;
                    assetInfos = assetInfosArray?.ToList();
                }
                catch (OperationCanceledException)
                {
                    var error = "Operation canceled while downloading geometry for binary assets";
                    Logging.logger.Error(error, nameof(GetGeometriesByGeometryAssets));
                    throw;
                }
                catch (AggregateException aggregateEx)
                {
                    foreach (Exception ex in aggregateEx.InnerExceptions)
                    {
                        Logging.logger.Error(ex);
                    }
                    var errorMessage = "Exception(s) occured while preparing data for geometry translation.";
                    Logging.logger.Error(errorMessage, "GetElementGeometriesByGeometryAssets");
                    throw;
                }
                finally
                {
                    Metrics.StopTracking(nameof(GetAssetInfoForGeometryAsset), null);
                }

                downloadExchangeDataStep?.UpdateProgress();

                foreach (var assetInfo in assetInfos)
                {
                    if (assetInfo.Styles != null && assetInfo.Styles.Any() && assetInfo.PolygonStyleIndex == null && assetInfo.SubEntStyles == null)
                    {
                        foreach (var item in assetInfo.Styles)
                        {
                            item.UsedFor = ColorSourceType.Material;
                        }
                    }
                }

                var assetInfosWithUpdatedGeometryPath = new List<AssetInfo>();
                try
                {
                    //Geometry surgery by calling out to internal-geometry-manager to convert internal
                    var outputGeometryAssetInfos =
                        await exchangeClient.InternalToGeometries(assetInfos, this.exchangeData.ExchangeID, cancellationToken).ConfigureAwait(false);

                    assetInfosWithUpdatedGeometryPath = outputGeometryAssetInfos.ToList();

                    cancellationToken.Register(() =>
                    {
                        foreach (var assetInfo in assetInfosWithUpdatedGeometryPath)
                        {
                            if (File.Exists(assetInfo.OutputPath))
                            {
                                File.Delete(assetInfo.OutputPath);
                            }
                        }
                    });
                }
                finally
                {
                    // Delete intermediate geometry
                    foreach (var assetInfo in assetInfosWithUpdatedGeometryPath)
                    {
                        if (File.Exists(assetInfo.Path))
                        {
                            File.Delete(assetInfo.Path);
                        }
                    }

                    downloadExchangeDataStep?.MarkAsComplete();
                }


                assetInfosWithUpdatedGeometryPath.ForEach(assetInfo =>
                {
                    if (assetInfo is null || string.IsNullOrEmpty(assetInfo.Id)) return;

                    geometryAssetsForInputElements.TryGetValue(assetInfo.Id, out GeometryAsset geometryAsset);

                    ElementGeometry geometry;
                    if (geometryOutputOptions != null && geometryOutputOptions.MeshOutputFormat == MeshOutputFormat.Mesh && geometryAsset.Geometry.Geometry.Type == GeometryType.MESHOBJECT)
                    {
                        geometry = CreateMeshGeometry(geometryAsset, assetInfo.Geometry as Mesh, geometryAsset.ObjectInfo.Name);
                    }
                    else
                    {
                        geometry = CreateFileGeometry(geometryAsset, assetInfo.OutputPath,
                            geometryAsset.Geometry.Geometry.GeometryFormat, GetGeometryAssetRenderStyle(geometryAsset), isCreateRenderSyle);
                    }

                    elementGeometries.Add(geometry);
                });

                // Delete intermediate files
                try
                {

                    foreach (var assetInfo in assetInfos)
                    {
                        File.Delete(assetInfo.Path);
                    }
                }
                catch (Exception ex)
                {
                    Logging.logger.Warning($"An exception occurred while deleting intermediate files from cache. {ex.InnerException}",
                        nameof(GetGeometriesByGeometryAssets));
                }

                elementGeometries.AddRange(primitiveElementGeometries);

                downloadExchangeDataStep?.MarkAsComplete();

                cancellationToken.ThrowIfCancellationRequested();
            }
            catch (Exception e)
            {
                SessionManager.GetInstance().SetCurrentSessionAsFailed(e);
                Logging.logger.Error(e);
                throw;
            }

            return elementGeometries;

        }

        /// <summary>
        /// Retrieves the geometry count for a collection of elements based on a filter.
        /// </summary>
        /// <param name="elements">The collection of elements to count geometry for.</param>
        /// <returns>The count of geometry based on the filter.</returns>
        public Dictionary<GeometryFilters, long> GetElementGeometryCounts(IEnumerable<Element> elements)
        {
            return this.GetFilteredElementGeometryCounts(elements);
        }

        /// <summary>
        /// Gets all of the geometry counts for the exchange data.
        /// </summary>
        public Dictionary<GeometryFilters, long> AllGeometryCounts => this.GetAllExchangeGeometryCounts(this.Elements);    
        
        /// <summary>
        /// Gets the insertion points defined in the root DesignAsset, keyed by schema revision.
        /// Returns null if root is not a DesignAsset or insertion points are not set.
        /// </summary>
        internal IReadOnlyDictionary<string, Point3d> InsertionPoints
        {
            get
            {
                if (exchangeData.RootAsset is not DesignAsset designAsset || designAsset.InsertionPoints is null)
                    return null;
                return new System.Collections.ObjectModel.ReadOnlyDictionary<string, Point3d>(designAsset.InsertionPoints);
            }
        }

        /// <summary>
        /// Sets the insertion points of the root DesignAsset, keyed by schema revision.
        /// Replaces any insertion points already on the asset.
        /// </summary>
        /// <param name="insertionPoints">Dictionary mapping schema revision to <see cref="Point3d"/>.</param>
        internal void AddInsertionPoints(Dictionary<string, Point3d> insertionPoints)
        {
            if (insertionPoints is null)
                throw new ArgumentNullException(nameof(insertionPoints));
            if (exchangeData.RootAsset is not DesignAsset designAsset)
                throw new InvalidOperationException("Root asset must be a DesignAsset to add insertion points.");

            designAsset.InsertionPoints = new Dictionary<string, Point3d>(insertionPoints);
        }

        /// <summary>
        /// Convenience overload accepting raw double tuples instead of <see cref="Point3d"/>.
        /// </summary>
        internal void AddInsertionPoints(Dictionary<string, (double X, double Y, double Z)> insertionPoints)
        {
            if (insertionPoints is null)
                throw new ArgumentNullException(nameof(insertionPoints));

            var point3dDict = new Dictionary<string, Point3d>();
            foreach (var kvp in insertionPoints)
                point3dDict[kvp.Key] = new Point3d(kvp.Value.X, kvp.Value.Y, kvp.Value.Z);

            AddInsertionPoints(point3dDict);
        }
    }
}
