using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.DataModels;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Relationships;
using GeometryType = Autodesk.DataExchange.Core.Enums.GeometryType;

namespace Autodesk.DataExchange.Extensions
{
    /// <summary>
    /// Extension class for getting curated geometry asset counts from an ElementDataModel
    /// </summary>
    internal static class ElementDataModelGeometryExtensions 
    {
        /// <summary>
        /// Counts the geometry assets of the given elements by geometry type.
        /// </summary>
        /// <param name="elementDataModel">Result from an Exchange fetch with IncludeExtractGeometryData </param>
        /// <param name="elements">List of elements from exchange</param>
        /// <returns>Filtered counts of geometry assets based on geometry include filter flags.
        /// The total count is for counting total resource costs</returns>
        internal static Dictionary<GeometryFilters, long> GetFilteredElementGeometryCounts(
            this ElementDataModel elementDataModel,
            IEnumerable<Element> elements)
        {
            if (elements is null)
            {
                throw new ArgumentNullException(nameof(elements));
            }

            // Counts only geometry reached through the elements' model-structure references.
            // Root-level geometry is left out, unlike in GetAllExchangeGeometryCounts.
            var elementGeometryAssets = CollectElementGeometryAssets(elements);

            return CountGeometriesByType(elementGeometryAssets);
        }

        /// <summary>
        /// Extracts geometry data from all geometry assets in an Exchange result
        /// </summary>
        /// <param name="elementDataModel">Result from an Exchange fetch with IncludeExtractGeometryData </param>
        /// <param name="elements">List of elements from exchange</param>
        /// <returns>Filtered counts of geometry assets based on geometry include filter flags.
        /// The total count is for counting total resource costs</returns>
        internal static Dictionary<GeometryFilters, long> GetAllExchangeGeometryCounts(
            this ElementDataModel elementDataModel,
            IEnumerable<Element> elements)
        {
            if (elements is null)
            {
                throw new ArgumentNullException(nameof(elements));
            }

            var relevantGeometryAssets = CollectElementGeometryAssets(elements);

            // Root assets go into the same set, so an asset already collected from an element is
            // not counted twice.
            CollectRootGeometryAssets(elementDataModel, relevantGeometryAssets);

            return CountGeometriesByType(relevantGeometryAssets);
        }

        /// <summary>
        /// Collects the geometry assets of the design assets referenced by the elements' model structure.
        /// </summary>
        private static HashSet<GeometryAsset> CollectElementGeometryAssets(
            IEnumerable<Element> elements)
        {
            var relevantGeometryAssets = new HashSet<GeometryAsset>();

            foreach (Element element in elements)
            {
                // Follows only ReferenceRelationship children whose ModelStructure is true. A null
                // ModelStructure counts as false, and nodes that are not DesignAsset are dropped.
                // A null element.Asset throws.
                var geometryAssets = element.Asset.ChildNodes.Where(nodeRel => (nodeRel.Relationship as ReferenceRelationship)?.ModelStructure?.Value ?? false)
                                                            .Select(item => item.Node)
                                                            .OfType<DesignAsset>()
                                                            .SelectMany(asset => asset.GetChildrenByType<GeometryAsset>());
                foreach (var geometry in geometryAssets)
                {
                    // A false result from Add only means an earlier element already contributed
                    // this asset.
                    _ = relevantGeometryAssets.Add(geometry);
                }
            }

            return relevantGeometryAssets;
        }

        /// <summary>
        /// Collects all geometry assets from the RootAsset children (from the context json content).
        /// </summary>
        private static void CollectRootGeometryAssets(
            ElementDataModel elementDataModel,
            HashSet<GeometryAsset> relevantGeometryAssets)
        {
            var rootGeometryAssets = elementDataModel.ExchangeData.RootAsset.GetChildrenByType<GeometryAsset>();

            foreach (var rootGeometry in rootGeometryAssets)
            {
                _ = relevantGeometryAssets.Add(rootGeometry);
            }
        }

        /// <summary>
        /// Counts geometry assets grouped by their type
        /// </summary>
        private static Dictionary<GeometryFilters, long> CountGeometriesByType(
          IEnumerable<GeometryAsset> geometryAssets)
        {
            // The capacity matches the five keys below. Every key starts at zero, so each filter
            // appears in the result even when nothing matches.
            const int GeometryTypeCount = 5;
            var geometryCounts = new Dictionary<GeometryFilters, long>(GeometryTypeCount) 
            {
                { GeometryFilters.All, 0 },
                { GeometryFilters.Brep, 0 },
                { GeometryFilters.Mesh, 0 },
                { GeometryFilters.Primitive, 0 },
                { GeometryFilters.Custom, 0 },
            };

            foreach (var geometry in geometryAssets)
            {
                var geometryType = geometry.Geometry?.Geometry?.Type;

                // Assets with no resolved type are left out of every count, including All.
                if (!geometryType.HasValue) continue; // Skip if geometry type is null

                // All counts every typed asset, including types that fall to default. For example,
                // 2 Brep, 1 Box and 1 unlisted type give All 4, Brep 2, Primitive 1, Custom 0.
                geometryCounts[GeometryFilters.All]++;

                switch (geometryType.Value)
                {
                    case GeometryType.Brep:
                        geometryCounts[GeometryFilters.Brep]++;
                        break;
                    case GeometryType.Mesh:
                        geometryCounts[GeometryFilters.Mesh]++;
                        break;
                    // Box, Cone and Cylinder count as Primitive, the same grouping
                    // IsGeometryTypeIncluded uses.
                    case GeometryType.Box:
                    case GeometryType.Cone:
                    case GeometryType.Cylinder:
                    case GeometryType.Primitive:
                        geometryCounts[GeometryFilters.Primitive]++;
                        break;
                    case GeometryType.Other:
                        geometryCounts[GeometryFilters.Custom]++;
                        break;
                    default:
                        break;
                }
            }
            
            return geometryCounts;
        }

        /// <summary>
        /// Checks if AssetGeometryType is in GeometryFilter
        /// </summary>
        internal static bool IsGeometryTypeIncluded(this GeometryType geometryType, GeometryFilters geometryFilters)
        {
            // All is tested by equality and the others with HasFlag, so a combined filter such as
            // Brep | Mesh includes both types.
            switch (geometryType)
            {
                case GeometryType.Brep:
                    return geometryFilters == GeometryFilters.All || geometryFilters.HasFlag(GeometryFilters.Brep);
                case GeometryType.Mesh:
                    return geometryFilters == GeometryFilters.All || geometryFilters.HasFlag(GeometryFilters.Mesh);
                case GeometryType.Box:
                case GeometryType.Cone:
                case GeometryType.Cylinder:
                case GeometryType.Primitive:
                    return geometryFilters == GeometryFilters.All || geometryFilters.HasFlag(GeometryFilters.Primitive);
                case GeometryType.Other:
                    return geometryFilters == GeometryFilters.All || geometryFilters.HasFlag(GeometryFilters.Custom);
                // Unlisted types, and values outside the enum, are never included.
                default:
                    return false;
            }
        }
    }
}
