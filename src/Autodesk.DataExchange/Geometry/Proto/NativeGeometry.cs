#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
namespace Autodesk.DataExchange.Geometry.Proto {

  #region Enums
  /// <summary>
/// This enumeration is to provide identification for the original geometry type.
/// When written to a cache it will appear within the NativeGeometry enclosing message
///  so that the project reader can map the byte array to the proper message
/// </summary>
  internal enum SourceGeometryTypeEnum {
    /// <summary>
    /// Zero is the protobuf default, so a message whose type field was never set reads back as
    /// Unknown rather than as any real geometry kind.
    /// </summary>
    [pbr::OriginalName("kSourceGeometryType_Unknown")] KSourceGeometryTypeUnknown = 0,
    [pbr::OriginalName("kSourceGeometryType_BrepMixed")] KSourceGeometryTypeBrepMixed = 1,
    [pbr::OriginalName("kSourceGeometryType_BrepSolid")] KSourceGeometryTypeBrepSolid = 2,
    [pbr::OriginalName("kSourceGeometryType_BrepSheet")] KSourceGeometryTypeBrepSheet = 3,
    [pbr::OriginalName("kSourceGeometryType_Surface")] KSourceGeometryTypeSurface = 4,
    [pbr::OriginalName("kSourceGeometryType_BrepWire")] KSourceGeometryTypeBrepWire = 5,
    [pbr::OriginalName("kSourceGeometryType_Curve")] KSourceGeometryTypeCurve = 6,
  }

  /// <summary>
  /// Zero is the default here too: an unset orientation reads as CounterClockwise, so Clockwise
  /// only comes through when it is written explicitly.
  /// </summary>
  internal enum MeshOrientation {
    [pbr::OriginalName("MeshOrientation_CounterClockwise")] CounterClockwise = 0,
    [pbr::OriginalName("MeshOrientation_Clockwise")] Clockwise = 1,
  }

  #endregion

}

#endregion Designer generated code
