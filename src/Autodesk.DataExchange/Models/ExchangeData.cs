using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataExchange.Converters;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using Autodesk.DataExchange.Utilities;
using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.GeometryUtilities.MeshAPI;
using Newtonsoft.Json;
using Microsoft.Extensions.DependencyInjection;
using Autodesk.DataExchange.Schemas.Models;

namespace Autodesk.DataExchange.Models
{
    [JsonObject]
    internal class ExchangeData : ICollection<BaseAsset>, IExchangeData
    {
        /// <summary>
        /// Service provider instance for dependency injection
        /// </summary>
        [JsonIgnore] private IServiceProvider serviceProvider;

        /// <summary>
        /// Delegate that will invoke AddSchemas method
        /// upon deserialization
        /// </summary>
        /// <param name="schema"></param>
        internal delegate void AddSchemaDelegate(Schema schema);

        [JsonProperty] internal DataExchangeIdentifier ExchangeIdentifier { get; set; }

        /// <summary>
        /// This property locks updates to the individual properties of the dictionary
        /// </summary>
        [JsonProperty]
        private LockedDictionary<string, BaseAsset> P_AssetList { get; set; }

        [JsonProperty]
        private List<Schema> Schemas { get; set; }

        /// <summary>
        /// Mapping of localsourceId to instanceAssetId
        /// </summary>
        [JsonProperty]
        internal Dictionary<string, string> P_InstanceAssetIdtoSourceIdMapping { get; set; }

        /// <summary>
        /// Asset Map (Asset Id -> Render Style)
        /// This property keeps a track of user-driven render style overrides.
        /// When a user changes an asset's render style, that information is added here as a (Asset Id -> Custom Render Style) mapping.
        /// At flattening we refer this mapping to introduce render member changes to the payload.
        /// </summary>
        [JsonProperty]
        internal LockedDictionary<string, RenderStyleAsset> UserInputRenderStyleAssets { get; } = new LockedDictionary<string, RenderStyleAsset>();

        /// <summary>
        /// Mapping of Asset->BRepFile
        /// </summary>
        [JsonProperty]
        private Dictionary<string, string> P_UnsavedGeometryMapping { get; set; }

        /// <summary>
        /// Mapping of Asset->CustomGeometry
        /// </summary>
        [JsonProperty]
        private Dictionary<string, string> P_UnsavedCustomGeometryMapping { get; set; }

        /// <summary>
        /// Mapping of Asset->MeshFile
        /// </summary>
        [JsonProperty]
        private Dictionary<string, string> P_UnsavedMeshGeometryMapping { get; set; }

        /// <summary>
        /// Mapping of Asset->MeshGeometry
        /// </summary>
        [JsonProperty]
        private Dictionary<string, Mesh> P_UnsavedMeshObjectGeometryMapping { get; set; }

        internal List<BaseRelationship> P_RelationshipMarkedForDeletion { get; set; }

        [JsonProperty]
        internal BaseAsset P_RootAsset { get; private set; }

        internal void AddSchema(Schema schema)
        {
            if (Schemas == null)
            {
                Schemas = new List<Schema>();
            }
            if (Schemas.Find(schemaExist => schemaExist.typeid == schema.typeid) == null)
            {
                Schemas.Add(schema);
            }
        }

        public string ExchangeID => ExchangeIdentifier?.ExchangeId;

        /// <summary>
        /// Return the RootAsset
        /// </summary>
        public BaseAsset RootAsset => P_RootAsset;

        internal Dictionary<string, string> UnsavedGeometryMapping => P_UnsavedGeometryMapping;

        internal Dictionary<string, string> UnsavedCustomGeometryMapping => P_UnsavedCustomGeometryMapping;

        internal Dictionary<string, string> UnsavedMeshGeometryMapping => P_UnsavedMeshGeometryMapping;

        internal Dictionary<string, Mesh> UnsavedMeshObjectGeometryMapping => P_UnsavedMeshObjectGeometryMapping;


        /// <summary>
        /// Return the Number of Assets. Only returns Modified or Created assets and not deleted ones..
        /// </summary>
        public int Count =>
            P_AssetList.Where(item =>
                item.Value.Status != Status.DeletedLocal &&
                (item.Value.Status != Status.Deleted)).Count();



        public bool IsReadOnly => default;

        internal ExchangeData() : this(null, null)
        {
            
            serviceProvider = Client.ServiceProviderTemp;
        }

        internal ExchangeData(IServiceProvider serviceProvider, List<BaseAsset> assetList = null)
        {
            this.serviceProvider = serviceProvider;
            if (assetList == null)
            {
                P_AssetList = new LockedDictionary<string, BaseAsset>();
                P_InstanceAssetIdtoSourceIdMapping = new Dictionary<string, string>();

            }
            else
            {
                P_AssetList = new LockedDictionary<string, BaseAsset>(assetList.ToDictionary(asset => asset.Id));
                P_InstanceAssetIdtoSourceIdMapping = assetList
                    .Where(item => item is InstanceAsset && !string.IsNullOrEmpty(item.ObjectInfo.SourceId))
                    .ToDictionary(kv => kv.ObjectInfo.SourceId, kv => kv.Id);
            }
        }

        /// <summary>
        /// Set the Root Asset
        /// </summary>
        /// <param name="assetId"></param>
        public void SetRootAsset(string assetId)
        {
            if (P_RootAsset == null || P_RootAsset.Id != assetId)
            {
                if (P_AssetList.ContainsKey(assetId) && P_AssetList[assetId].Status != Status.Deleted && P_AssetList[assetId].Status != Status.DeletedLocal)
                {
                    P_RootAsset = P_AssetList[assetId];
                }
                else
                {
                    throw new Exception(String.Concat("ExchangeData: An asset with the id ", assetId, " was not found."));
                }
            }
        }

        public void Add(BaseAsset asset)
        {
            if (P_AssetList.ContainsKey(asset.Id))
            {
                if (P_AssetList[asset.Id].Status == Status.DeletedLocal || P_AssetList[asset.Id].Status == Status.Deleted)
                {
                    P_AssetList[asset.Id] = asset;
                }
                else
                {
                    throw new Exception(String.Concat("ExchangeData: An asset with the id ", asset.Id, " already exists."));
                }
            }
            else
            {
                P_AssetList.Add(asset.Id, asset);
            }

            if (asset is InstanceAsset)
            {
                if (!String.IsNullOrEmpty(asset.ObjectInfo?.SourceId))
                {
                    P_InstanceAssetIdtoSourceIdMapping.Add(asset.ObjectInfo.SourceId, asset.Id);
                }
            }
        }

        public bool Update(BaseAsset asset)
        {
            return Update(asset, false);
        }
        internal bool Update(BaseAsset asset, bool isCloudUpdate)
        {
            var existingAsset = GetAssetById(asset.Id);
            if (existingAsset == null)
            {
                if (isCloudUpdate)
                {
                    asset.SetStatus(Status.Created, true);
                }
                else
                {
                    asset.SetStatus(Status.CreatedLocal);
                }
                return false;
            }

            var service = this.GetService<AssetConverter>();
            service.Update(existingAsset, asset);

           
            if (existingAsset is InstanceAsset and { IsChanged: true })
            {
                if (isCloudUpdate)
                {
                    existingAsset.SetStatus(Status.Modified, true);
                }
                else if (existingAsset.Status != Status.CreatedLocal)
                {
                    existingAsset.SetStatus(Status.ModifiedLocal);
                }
            }
            if (existingAsset is GeometryAsset)
            {
                if ((existingAsset as GeometryAsset).IsChanged)
                {
                    if (isCloudUpdate)
                    {
                        existingAsset.SetStatus(Status.Modified, true);
                    }
                    else if (existingAsset.Status != Status.CreatedLocal)
                    {
                        existingAsset.SetStatus(Status.ModifiedLocal);
                    }
                }
            }
            else if (existingAsset is not InstanceAsset)
            {
                if (isCloudUpdate)
                {
                    existingAsset.SetStatus(Status.Modified, true);
                }
                else if (existingAsset.Status != Status.CreatedLocal)
                {
                    existingAsset.SetStatus(Status.ModifiedLocal);
                }
            }
            return true;
        }

        public void AddRange(IEnumerable<BaseAsset> assetList)
        {
            foreach (var asset in assetList)
            {
                P_AssetList.AddOrUpdate(asset.Id, asset);
            }

            P_InstanceAssetIdtoSourceIdMapping = P_InstanceAssetIdtoSourceIdMapping
                .Concat(assetList
                    .Where(item => item is InstanceAsset && !string.IsNullOrEmpty(item.ObjectInfo?.SourceId))
                    .Select(kv => new KeyValuePair<string, string>(kv.ObjectInfo?.SourceId, kv.Id)))
                .GroupBy(kv => kv.Key)
                .ToDictionary(g => g.Key, g => g.Last().Value);
        }

        public void AddRelationship(BaseAsset from, BaseAsset to, BaseRelationship relationship)
        {
            from.AddChild(to, relationship);
        }

        public bool Remove(string assetId)
        {
            if (!P_AssetList.ContainsKey(assetId))
            {
                return false;
            }

            BaseAsset existingResult = P_AssetList[assetId];

            return Remove(existingResult);
        }

        public bool Remove(BaseAsset asset)
        {
            return Remove(asset, false);
        }

        internal bool Remove(BaseAsset asset, bool isCloudDelete)
        {
            if (asset is InstanceAsset)
            {
                if (!String.IsNullOrEmpty(asset.ObjectInfo?.SourceId))
                {
                    if (P_InstanceAssetIdtoSourceIdMapping.ContainsKey(asset.ObjectInfo?.SourceId))
                    {
                        P_InstanceAssetIdtoSourceIdMapping.Remove(asset.ObjectInfo.SourceId);
                    }
                }
            }

            BaseAsset existingAsset;
            if (P_AssetList.ContainsKey(asset.Id))
            {
                existingAsset = P_AssetList[asset.Id];
                if (isCloudDelete)
                {
                    existingAsset.SetRevision(asset.Revision);
                    existingAsset.SetStatus(Status.Deleted, true);
                }
                else if (existingAsset.Status == Status.CreatedLocal)
                {
                    P_AssetList.Remove(existingAsset.Id);
                }
                else
                {
                    existingAsset.SetStatus(Status.DeletedLocal);
                }
            }
            else
            {
                return false;
            }

            if (!isCloudDelete && P_RelationshipMarkedForDeletion == null)
            {
                P_RelationshipMarkedForDeletion = new List<BaseRelationship>();
            }
            RemoveAssetParentRelationship(existingAsset, isCloudDelete);
            RemoveChildRelationships(isCloudDelete, existingAsset);
            return true;
        }

        private bool RemoveAssetParentRelationship(BaseAsset asset, bool isCloudDelete)
        {
            var assetParentRelationshipFound = false;
            if (!isCloudDelete && P_RelationshipMarkedForDeletion == null)
            {
                P_RelationshipMarkedForDeletion = new List<BaseRelationship>(); ;
            }

            foreach (var parentRelationship in asset.ParentNodes)
            {
                if (!isCloudDelete && P_RelationshipMarkedForDeletion.FirstOrDefault(item => item.FromId == parentRelationship.Node.Id && item.ToId == asset.Id) == null)
                {
                    P_RelationshipMarkedForDeletion.Add(new BaseRelationship
                    {
                        FromId = parentRelationship.Node.Id,
                        ToId = asset.Id
                    });
                }
                var index = parentRelationship.Node.Children.IndexOf(asset);
                if (index != -1)
                {
                    parentRelationship.Node.RemoveChild(index);
                    assetParentRelationshipFound = true;
                    continue;
                }

                Logging.logger?.Information("Warning: parent node: " + parentRelationship.Node.Id + " does not have entry for the current asset: " + asset.Id, "RemoveAssetParentRelationship");
            }

            return assetParentRelationshipFound;
        }

        private void RemoveChildRelationships(bool isCloudDelete, BaseAsset existingAsset)
        {
            if (!isCloudDelete && P_RelationshipMarkedForDeletion == null)
            {
                P_RelationshipMarkedForDeletion = new List<BaseRelationship>(); ;
            }

            foreach (var childRelationship in existingAsset.ChildNodes)
            {
                if (!isCloudDelete && P_RelationshipMarkedForDeletion.FirstOrDefault(item => item.FromId == existingAsset.Id && item.ToId == childRelationship.Node.Id) == null)
                {
                    P_RelationshipMarkedForDeletion.Add(new BaseRelationship
                    {
                        FromId = existingAsset.Id,
                        ToId = childRelationship.Node.Id
                    });
                }
                var index = childRelationship.Node.Parent.IndexOf(existingAsset);
                if (index != -1)
                {
                    childRelationship.Node.RemoveParent(index);
                    continue;
                }

                Logging.logger?.Information("Warning: child node: " + childRelationship.Node.Id + " does not have entry for the current asset: " + existingAsset.Id, "RemoveChildRelationships");
            }
        }

        internal bool RemoveAssetParentRelationship(BaseAsset asset)
        {
            return RemoveAssetParentRelationship(asset, false);
        }

        public override int GetHashCode()
        {
            int hashCode = 19;
            foreach (var asset in P_AssetList.Values)
            {
                hashCode = hashCode * 31 + asset.GetHashCode();
            }
            return hashCode;
        }

        internal IEnumerable<BaseAsset> UnfilteredList()
        {
            return P_AssetList.Values;
        }
        internal List<Schema> GetSchemas()
        {
            return Schemas;
        }

        #region ICollection<BaseAsset> Methods

        /// <summary>
        /// Clear all the Assets from the data structure.
        /// </summary>
        public void Clear()
        {
            P_AssetList.Clear();
            P_InstanceAssetIdtoSourceIdMapping.Clear();
        }

        /// <summary>
        /// Check wether an Asset exists in the Data Structure.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(BaseAsset item)
        {
            return P_AssetList.ContainsKey(item.Id) &&
                   P_AssetList[item.Id].Status != Status.Deleted &&
                   P_AssetList[item.Id].Status != Status.DeletedLocal;
        }

        public void SetBRepGeometryByAsset(GeometryAsset asset, string filePath)
        {
            if (P_UnsavedGeometryMapping == null)
            {
                P_UnsavedGeometryMapping = new Dictionary<string, string>();
            }
            if (!P_UnsavedGeometryMapping.ContainsKey(asset.Id))
            {
                P_UnsavedGeometryMapping.Add(asset.Id, filePath);
            }
            else
            {
                P_UnsavedGeometryMapping[asset.Id] = filePath;
            }

        }

        public void SetCustomGeometryByAsset(GeometryAsset asset, string filePath)
        {
            if (P_UnsavedCustomGeometryMapping == null)
            {
                P_UnsavedCustomGeometryMapping = new Dictionary<string, string>();
            }
            if (!P_UnsavedCustomGeometryMapping.ContainsKey(asset.Id))
            {
                P_UnsavedCustomGeometryMapping.Add(asset.Id, filePath);
            }
            else
            {
                P_UnsavedCustomGeometryMapping[asset.Id] = filePath;
            }
        }

        public void SetMeshGeometryByAsset(GeometryAsset asset, string filePath)
        {
            if (P_UnsavedMeshGeometryMapping == null)
            {
                P_UnsavedMeshGeometryMapping = new Dictionary<string, string>();
            }
            if (!P_UnsavedMeshGeometryMapping.ContainsKey(asset.Id))
            {
                P_UnsavedMeshGeometryMapping.Add(asset.Id, filePath);
            }
            else
            {
                P_UnsavedMeshGeometryMapping[asset.Id] = filePath;
            }
        }
        public void SetMeshObjectGeometryByAsset(GeometryAsset asset, Mesh meshGeometryObject)
        {
            if (P_UnsavedMeshObjectGeometryMapping == null)
            {
                P_UnsavedMeshObjectGeometryMapping = new Dictionary<string, Mesh>();
            }
            if (!P_UnsavedMeshObjectGeometryMapping.ContainsKey(asset.Id))
            {
                P_UnsavedMeshObjectGeometryMapping.Add(asset.Id, meshGeometryObject);
            }
            else
            {
                P_UnsavedMeshObjectGeometryMapping[asset.Id] = meshGeometryObject;
            }
        }

        #endregion ICollection<BaseAsset> Methods

        #region

        public BaseAsset GetAssetById(string assetId)
        {
            if (P_AssetList.ContainsKey(assetId) && P_AssetList[assetId].Status != Status.Deleted && P_AssetList[assetId].Status != Status.DeletedLocal)
            {
                return P_AssetList[assetId];
            }
            else
            {
                return null;
            }
        }
        public IEnumerable<T> GetAssetsByType<T>() where T : BaseAsset
        {
            return P_AssetList.Values.OfType<T>().Where(item => item.Status != Status.Deleted && item.Status != Status.DeletedLocal);
        }

        public IEnumerator<BaseAsset> GetEnumerator()
        {
            return P_AssetList.Values.Where(item => item.Status != Status.Deleted && item.Status != Status.DeletedLocal).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)P_AssetList.Values.Where(item => item.Status != Status.Deleted && item.Status != Status.DeletedLocal)).GetEnumerator();
        }

        internal void ClearLocalStates(string updatedRevisionId = null)
        {
            if(UserInputRenderStyleAssets != null)
            {
                UserInputRenderStyleAssets.Clear();
            }

            if (P_UnsavedGeometryMapping != null)
                P_UnsavedGeometryMapping.Clear();

            if (P_UnsavedMeshGeometryMapping != null)
            {
                P_UnsavedMeshGeometryMapping.Clear();
            }

            if (P_UnsavedCustomGeometryMapping != null)
            {
                P_UnsavedCustomGeometryMapping.Clear();
            }

            if (P_UnsavedMeshObjectGeometryMapping != null)
            {
                P_UnsavedMeshObjectGeometryMapping.Clear();
            }

            if (P_RelationshipMarkedForDeletion != null)
                P_RelationshipMarkedForDeletion.Clear();

            if (Schemas != null)
                Schemas.Clear();
            // For Sending the Revision Id if it is a Finalize Call
            // In case of Discard and other methods, Revision Id is null
            foreach (var item in P_AssetList.Values)
            {
                switch (item.Status)
                {
                    case Status.CreatedLocal:
                        item.SetStatus(Status.Created);
                        if (!string.IsNullOrEmpty(updatedRevisionId))
                        {
                            item.SetRevision(updatedRevisionId);
                        }
                        break;
                    case Status.ModifiedLocal:
                        item.SetStatus(Status.Modified);
                        if (!string.IsNullOrEmpty(updatedRevisionId))
                        {
                            item.SetRevision(updatedRevisionId);
                        }
                        break;
                    case Status.DeletedLocal:
                        item.SetStatus(Status.Deleted);
                        if (!string.IsNullOrEmpty(updatedRevisionId))
                        {
                            item.SetRevision(updatedRevisionId);
                        }
                        break;
                    case Status.Created:
                        break;
                    case Status.Modified:
                        break;
                    case Status.Deleted:
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion Methods
        #region

        public void CopyTo(BaseAsset[] array, int arrayIndex)
        {
            this.ToList().CopyTo(array, arrayIndex);
        }

        internal T GetService<T>()
        {
            return serviceProvider.GetService<T>();
        }

        #endregion
    }
}
