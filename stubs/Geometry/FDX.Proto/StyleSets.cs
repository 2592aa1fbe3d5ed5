// Stands in for the FDX.Proto messages StyleIdSet and SubEntitySyles of Autodesk's geometry libraries
// (GUSDK AssetInfo.SubEntStyles). Their descriptor (subEntityStyles.proto, package FDX.Proto) is held in
// 021_AutodeskDataExchange/src/DataExchangeCSharpSDK_v6.6.2/Geometry/Proto/SubEntityStyles.cs, but the SDK only creates
// them and fills and reads their collections, so they are plain classes with the members the SDK calls
// (Autodesk.DataExchange/Client.cs SetSubEntStylesToAssetInfo, Autodesk.DataExchange/Geometry/ProtoUtils.cs).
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
