/*
 * Describes a point in a sketch and links it to other sketch entities. One property lists what
 * owns the point and the other what is attached to it. Each returns a SketchEntitiesEnumerator
 * that can be counted and enumerated.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("8006A022-ECC4-11d4-8DE9-0010B541CAA8")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public partial interface SketchPoint
  {
    /// <summary>
    /// OwnedBy and AttachedEntities return the same collection type but use different ids. Swapping
    /// the ids would read the other list with no error.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83907342)]
    SketchEntitiesEnumerator OwnedBy
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83907342)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// AttachedEntities is read-only and comes back as an interface pointer, wrapped for managed
    /// use.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83896577)]
    SketchEntitiesEnumerator AttachedEntities
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83896577)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
  }
}
