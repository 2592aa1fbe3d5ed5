/*
 * Holds the descriptor for a file with two message types, IdSet with an Id field and IdSetSet with
 * an Idsets field, parsed once from serialized bytes when the class is first used.
 */
#pragma warning disable 1591, 0612, 3021
using Google.Protobuf.Reflection;

namespace Autodesk.DataExchange.Geometry.Proto
{
    /// <summary>Holder for reflection information generated from idsetset.proto</summary>
    internal static class IdsetsetReflection
    {
        #region Descriptor
        private static FileDescriptor descriptor;

        public static FileDescriptor Descriptor => descriptor;

        static IdsetsetReflection()
        {
            // The empty dependency array means this file imports no other descriptors and the null
            // first argument means it declares no enums; each name array must follow its message's
            // field order in the descriptor.
            descriptor = FileDescriptor.FromGeneratedCode(
                System.Convert.FromBase64String(
                    string.Concat(
                        "Cg5pZHNldHNldC5wcm90bxIJRkRYLlByb3RvIhMKBUlkU2V0EgoKAmlkGAEg",
                        "AygJIiwKCElkU2V0U2V0EiAKBmlkc2V0cxgBIAMoCzIQLkZEWC5Qcm90by5J",
                        "ZFNldEID+AEBYgZwcm90bzM=")),
                    new FileDescriptor[] {},
                    new GeneratedClrTypeInfo(null, null, new GeneratedClrTypeInfo[] {
                        new GeneratedClrTypeInfo(typeof(global::Autodesk.DataExchange.Geometry.Proto.IdSet), global::Autodesk.DataExchange.Geometry.Proto.IdSet.Parser, new[]{ "Id" }, null, null, null, null),
                        new GeneratedClrTypeInfo(typeof(global::Autodesk.DataExchange.Geometry.Proto.IdSetSet), global::Autodesk.DataExchange.Geometry.Proto.IdSetSet.Parser, new[]{ "Idsets" }, null, null, null, null)
                    }));
        }
        #endregion
    }
}
#pragma warning restore 1591, 0612, 3021
