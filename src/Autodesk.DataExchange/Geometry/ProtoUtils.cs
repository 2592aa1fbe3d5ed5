using System.Collections.Generic;
using Autodesk.DataExchange.Converters;
using Autodesk.DataExchange.Geometry.Proto;
using Autodesk.GeometryUtilities.SDK;
using Google.Protobuf.Collections;

namespace Autodesk.DataExchange.Geometry
{
    /// <summary>
    /// Builds the style messages of a translated geometry (sub-entity styles of a brep, polygon styles of a mesh)
    /// from the styles the geometry library reports for each body it translated.
    /// </summary>
    internal static class ProtoUtils
    {
        /// <summary>
        /// Adds the polygon style sets of the bodies to <paramref name="polygonStyles"/> and their polygon to style set
        /// mapping to <paramref name="polygonStyleIndex"/> (style set indices shifted past the sets of the previous bodies).
        /// </summary>
        /// <param name="bodyInfos">Bodies of the translated geometry</param>
        /// <param name="polygonStyles">Style sets of the polygon mesh</param>
        /// <param name="polygonStyleIndex">Polygon index to style set index</param>
        internal static void GetPolygonStylesAndMap(List<BodyInfo> bodyInfos, IdSetSet polygonStyles, MapField<ulong, ulong> polygonStyleIndex)
        {
            foreach (var bodyInfo in bodyInfos)
            {
                // A body without style sets contributes nothing. Its index entries, if any, are
                // skipped with it.
                if (bodyInfo?.PolygonStySetSet == null)
                {
                    continue;
                }

                // Body-local style set indices are shifted by the number of sets already added.
                // Example: if the first body adds 2 sets, the second body's index 0 becomes 2 and
                // index 1 becomes 3.
                var styleSetOffset = (ulong)polygonStyles.Idsets.Count;
                polygonStyles.Idsets.Add(IdSetSetConverter.ToDxIdSetSet(bodyInfo.PolygonStySetSet).Idsets);

                // A body with sets but no index map still adds its sets, so later bodies' offsets
                // count them.
                if (bodyInfo.PolygonStyleIndex == null)
                {
                    continue;
                }

                foreach (var entry in bodyInfo.PolygonStyleIndex)
                {
                    // Only the style set index is shifted, not the polygon key. A key repeated by
                    // a later body overwrites the earlier entry.
                    polygonStyleIndex[entry.Key] = entry.Value + styleSetOffset;
                }
            }
        }

        /// <summary>
        /// Gathers the sub-entity styles (sub-entity id to style ids) of the bodies.
        /// </summary>
        /// <param name="bodyInfos">Bodies of the translated geometry</param>
        /// <returns>Sub-entity styles of the brep</returns>
        internal static SubEntitySyles GetSubEntityStylesFromListOfBodyInfo(List<BodyInfo> bodyInfos)
        {
            var subEntityStyles = new SubEntitySyles();
            foreach (var bodyInfo in bodyInfos)
            {
                // Bodies without a style map are skipped. With none, an empty message is returned.
                if (bodyInfo?.SubEntStyles?.SubEntityStylesMap == null)
                {
                    continue;
                }

                foreach (var entry in bodyInfo.SubEntStyles.SubEntityStylesMap)
                {
                    // The style ids are copied into a new set, so the result shares no StyleIdSet
                    // with the bodies.
                    var styleIdSet = new StyleIdSet();
                    styleIdSet.StyleIds.AddRange(entry.Value.StyleIds);
                    // A sub-entity id repeated by a later body replaces the earlier entry rather
                    // than merging with it.
                    subEntityStyles.SubEntityStylesMap[entry.Key] = styleIdSet;
                }
            }

            return subEntityStyles;
        }
    }
}
