// Stands in for the FDX.Proto messages StyleIdSet and SubEntitySyles of Autodesk's geometry libraries
// (GUSDK AssetInfo.SubEntStyles). No descriptor for them exists in the repository, so they are plain classes
// with the members the SDK calls (Autodesk.DataExchange/Client.cs SetSubEntStylesToAssetInfo).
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
