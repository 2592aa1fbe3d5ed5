// Stands in for the FDX.Proto messages IdSet/IdSetSet of Autodesk's geometry libraries (GUSDK AssetInfo.PolygonStySetSet).
// Their descriptor (idsetset.proto, package FDX.Proto) is held in
// src/Autodesk.DataExchange/Geometry/Proto/IdsetsetReflection.cs, but the SDK only
// creates them and reads and fills their lists (PublicApi/Converters/IdSetConverter.cs, Autodesk.DataExchange.d/Client.cs,
// and the MeshAPI stand-in), so they are plain classes with those members.
using Google.Protobuf.Collections;

namespace FDX.Proto
{
    /// <summary>A set of style ids.</summary>
    public sealed class IdSet
    {
        public RepeatedField<string> Id { get; } = new RepeatedField<string>();
    }

    /// <summary>A list of style id sets (for a mesh: one per polygon style, indexed by PolygonStyleIndex).</summary>
    public sealed class IdSetSet
    {
        public RepeatedField<IdSet> Idsets { get; } = new RepeatedField<IdSet>();
    }
}
