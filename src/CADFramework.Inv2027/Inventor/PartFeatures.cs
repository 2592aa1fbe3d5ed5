/*
 * Exposes the part's feature collection as an enumerable COM dispatch interface that names Item as
 * its default member and reports how many features it holds.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("DA33F1A5-7C3F-11D3-B794-0060B0F159EF")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  [System.Reflection.DefaultMember("Item")]
  public interface PartFeatures : System.Collections.IEnumerable
  {
    /// <summary>
    /// Count uses the same dispatch id as the Count of the other collections in this namespace.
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
