/*
 * Lists a part's planar sketches. An indexer fetches one sketch, Count reports how many there are,
 * and IEnumerable allows foreach.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("A03B2CAF-A5F8-4522-BF79-CF4D497DCF4E")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public partial interface PlanarSketches : System.Collections.IEnumerable
  {
    /// <summary>
    /// The indexer is the default member, id 0, and marshals Index as a VARIANT, so the key is any
    /// value that converts to one. The result comes back as a PlanarSketch interface.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0)]
    PlanarSketch this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] 
      object Index]
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(0)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// Count is read-only and returns a plain int, so it needs no marshaling attribute.
    /// </summary>
    [System.Runtime.InteropServices.DispId(2130706438)]
    int Count
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(2130706438)]
      get;
    }
  }
}
