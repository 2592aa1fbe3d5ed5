using System.Collections.Generic;
using Autodesk.DataExchange.SchemaObjects;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Relationships;

namespace Autodesk.DataExchange.Interface
{
    /// <summary>
    /// Declares ICollection-style members (Count, IsReadOnly, Add, Clear, Contains, CopyTo, Remove,
    /// GetEnumerator) without inheriting ICollection&lt;BaseAsset&gt; or
    /// IEnumerable&lt;BaseAsset&gt;. It therefore cannot be passed where those are expected, and
    /// LINQ does not apply directly, though foreach works through the GetEnumerator method.
    /// </summary>
    internal interface IExchangeData
    {
        /// <summary>
        /// Returns the number of elements in the collection
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Unique identifier for this exchange
        /// </summary>
        string ExchangeID { get; }

        bool IsReadOnly { get; }

        /// <summary>
        /// Model root asset. This asset should be of type DesignAsset for timebased and ExchangeMetadata for data interop exchanges.
        /// </summary>
        BaseAsset RootAsset { get; }

        /// <summary>
        /// Add an asset to the collection
        /// </summary>
        /// <param name="asset"></param>
        void Add(BaseAsset asset);

        /// <summary>
        /// Add all assets in the specified collection.
        /// </summary>		
        /// <param name="assetList">asset list</param>
        void AddRange(IEnumerable<BaseAsset> assetList);

        /// <summary>
        /// Add relationship between the entities
        /// </summary>
        /// <param name="from">Relationship source entity</param>
        /// <param name="to">Relationship target entity</param>
        /// <param name="relationship">Relationship to be stored between the source and target entity</param>
        void AddRelationship(BaseAsset from, BaseAsset to, BaseRelationship relationship);

        /// <summary>
        /// Removes all entries from the collection
        /// </summary>
        void Clear();

        /// <summary>
        /// Checks if the asset object exists in the collection
        /// </summary>
        bool Contains(BaseAsset item);

        /// <summary>
        /// Copies elements from the collection to the array starting from the beginning.
        /// </summary>
        void CopyTo(BaseAsset[] array, int arrayIndex);

        /// <summary>
        /// Gets the asset with the specified asset id
        /// </summary>
        /// <param name="assetId">Id of the asset to be retrieved</param>
        /// <returns>BaseAsset object</returns>
        BaseAsset GetAssetById(string assetId);

        /// <summary>
        /// Get assets based on asset type.
        /// </summary>
        /// <typeparam name="T">Type of the asset requested</typeparam>
        /// <returns>Collection of the assets found</returns>
        IEnumerable<T> GetAssetsByType<T>() where T : BaseAsset;

        /// <summary>
        /// Returns an enumerator that iterates through the collection
        /// </summary>
        IEnumerator<BaseAsset> GetEnumerator();

        /// <summary>
        /// Remove an element from the collection
        /// </summary>
        /// <param name="asset"></param>
        bool Remove(BaseAsset asset);

        /// <summary>
        /// Remove an element from the collection
        /// </summary>
        /// <param name="assetId">Id of the element to be removed</param>
        bool Remove(string assetId);

        /// <summary>
        /// Sets the B Rep Geometry file path in the geometry asset.
        /// </summary>
        /// <param name="asset">The asset which needs to be updated.</param>
        /// <param name="filePath">The file path where the geometry resides.</param>
        void SetBRepGeometryByAsset(GeometryAsset asset, string filePath);

        /// <summary>
        /// Sets the custom geometry file path in the geometry asset.
        /// </summary>
        /// <param name="asset">The asset which needs to be updated.</param>
        /// <param name="filePath">The file path where the geometry resides.</param>
        void SetCustomGeometryByAsset(GeometryAsset asset, string filePath);

        /// <summary>
        /// Sets the mesh geometry file path in the geometry asset.
        /// </summary>
        /// <param name="asset">The asset which needs to be updated.</param>
        /// <param name="filePath">The file path where the geometry resides.</param>
        void SetMeshGeometryByAsset(GeometryAsset asset, string filePath);

        /// <summary>
        /// Sets the root asset ie, the root node of the exchange data.
        /// </summary>
        /// <param name="assetId">The asset Id of the root asset.</param>
        void SetRootAsset(string assetId);

        /// <summary>
        /// Updates the asset with specified asset id
        /// </summary>
        /// <param name="asset">Asset to be updated</param>
        bool Update(BaseAsset asset);
    }
}
