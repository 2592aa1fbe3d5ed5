/*
 * Manages a part's representations and is reached from
 * PartComponentDefinition.RepresentationsManager. Here it exposes the active design view
 * representation.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("b25d15a6-b823-42ff-9abb-781a3043ecb0")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public partial interface RepresentationsManager
  {
    /// <summary>
    /// This property is read-only: the active design view comes back as an interface pointer, and
    /// no setter is declared to change it.
    /// </summary>
    [System.Runtime.InteropServices.DispId(100678406)]
    DesignViewRepresentation ActiveDesignViewRepresentation
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(100678406)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
  }
}
