/*
 * Groups related document properties. The indexer returns one Property, and GetEnumerator lets
 * foreach walk the set.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("73f35cc7-ed6e-11d2-b785-0060b0f159ef")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public partial interface PropertySet : System.Collections.IEnumerable
  {
    /// <summary>
    /// Index is marshaled as a VARIANT, so a caller can pass a number or a string through this
    /// single indexer without separate overloads. The result is a Property interface.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0)]
    Property this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] 
      object Index]
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(0)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// Dispatch id -4 asks the COM object for its enumerator, and the custom marshaler turns that
    /// into an IEnumerator. The new keyword hides the inherited IEnumerable method, so calls
    /// through this interface take this path.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(-4)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    new System.Collections.IEnumerator GetEnumerator();
  }
}
