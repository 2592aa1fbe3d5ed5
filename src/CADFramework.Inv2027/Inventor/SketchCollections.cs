/*
 * Declares the enumerable collection of sketch entities that SketchPoint returns for its owners
 * and its attached entities.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("B546124B-09AA-11D5-8DEC-0010B541CAA8")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  [System.Reflection.DefaultMember("Item")]
  public interface SketchEntitiesEnumerator : System.Collections.IEnumerable
  {
    /// <summary>
    /// Count gives how many entities the collection holds and is read through the shared Count id.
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
