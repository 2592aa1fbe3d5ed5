// Stands in for the FDX.Proto messages StyleIdSet and SubEntitySyles of Autodesk's geometry libraries
// (GUSDK AssetInfo.SubEntStyles). Their descriptor (subEntityStyles.proto, package FDX.Proto) is held in
// src/Autodesk.DataExchange/Geometry/Proto/SubEntityStyles.cs, but the SDK only creates
// them and fills and reads their collections, so they are plain classes with the members the SDK calls
// (src/Autodesk.DataExchange/Client.Downloads.cs SetSubEntStylesToAssetInfo, src/Autodesk.DataExchange/Geometry/ProtoUtils.cs).
using Google.Protobuf.Collections;

namespace FDX.Proto
{
    /// <summary>The render style ids applied to one sub-entity (face, edge) of a body.</summary>
    public sealed class StyleIdSet
    {
        public RepeatedField<string> StyleIds { get; } = new RepeatedField<string>();
    }

    /// <summary>Style id sets keyed by sub-entity id. (The name is spelled as the library spells it.)</summary>
    public sealed class SubEntitySyles
    {
        public MapField<string, StyleIdSet> SubEntityStylesMap { get; } = new MapField<string, StyleIdSet>();
    }
}
