/*
 * Lists a part's surface bodies as an enumerable COM collection, reached from
 * PartComponentDefinition.SurfaceBodies.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("5df860ae-6b16-11d3-b794-0060b0f159ef")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  [System.Reflection.DefaultMember("Item")]
  public interface SurfaceBodies : System.Collections.IEnumerable
  {
    /// <summary>
    /// Count is an int read through the shared collection Count id.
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
