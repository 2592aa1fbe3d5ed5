/*
 * Holds a document's property sets. Its indexer returns one PropertySet, the middle step between
 * PartDocument.PropertySets and a single Property.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("73f35cc8-ed6e-11d2-b785-0060b0f159ef")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public interface PropertySets : System.Collections.IEnumerable
  {
    /// <summary>
    /// The key goes through as a VARIANT, and the chosen set comes back as an interface pointer.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0)]
    PropertySet this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] 
      object Index]
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(0)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
  }
}
