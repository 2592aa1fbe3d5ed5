/*
 * Gives access to a part's reference components. The one property declared here leads to its
 * imported components.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("45D64D2D-8D31-4abd-BB94-E55F0879A90C")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public interface ReferenceComponents
  {
    /// <summary>
    /// The getter returns the ImportedComponents interface, wrapped by the runtime like the other
    /// interface-typed results.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83932678)]
    ImportedComponents ImportedComponents
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83932678)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
  }
}
