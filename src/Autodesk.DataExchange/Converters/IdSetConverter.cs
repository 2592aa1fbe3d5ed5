/*
 * Copies id sets between two protobuf message families that have the same shape. Each public
 * method creates a new outer message and converts every inner set in turn. An inner set is copied
 * by appending all of its ids to a fresh message, so the input is only read.
 */
using System.Collections.Generic;
using FDXIdSetSet = FDX.Proto.IdSetSet;
using DxIdSetSet = Autodesk.DataExchange.Geometry.Proto.IdSetSet;
using FDXIdSet = FDX.Proto.IdSet;
using DxIdSet = Autodesk.DataExchange.Geometry.Proto.IdSet;
namespace Autodesk.DataExchange.Converters
{
    internal static class IdSetSetConverter 
    {
        /// <summary>
        /// Both loops append in enumeration order, so the order of the sets and of the ids within
        /// each set is kept.
        /// </summary>
        public static DxIdSetSet ToDxIdSetSet(FDXIdSetSet fdxIdSetSet)
        {
            var dxIdSetSet = new DxIdSetSet();
            foreach (var idSet in fdxIdSetSet.Idsets)
            {
                dxIdSetSet.Idsets.Add(ToDxIdSet(idSet));
            }
            return dxIdSetSet;
        }
        public static FDXIdSetSet ToFdxIdSetSet(DxIdSetSet dxIdSetSet)
        {
            var fdxIdSetSet = new FDXIdSetSet();
            foreach (var idSet in dxIdSetSet.Idsets)
            {
                fdxIdSetSet.Idsets.Add(ToFdxIdSet(idSet));
            }
            return fdxIdSetSet;
        }
        private static DxIdSet ToDxIdSet(FDX.Proto.IdSet fdxIdSet)
        {
            var dxIdSet = new DxIdSet();
            dxIdSet.Id.AddRange(fdxIdSet.Id);
            return dxIdSet;
        }
        private static FDXIdSet ToFdxIdSet(DxIdSet dxIdSet)
        {
            var fdxIdSet = new FDXIdSet();
            fdxIdSet.Id.AddRange(dxIdSet.Id);
            return fdxIdSet;
        }
    } 
}
