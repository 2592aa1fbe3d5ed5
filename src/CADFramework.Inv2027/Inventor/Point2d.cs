/*
 * Declares the 2D point type that SketchPoints.Add accepts. Like Point, it hands back its
 * coordinates through GetPointData.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("cb69f173-558e-11d3-b793-0060b0f159ef")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  [System.Reflection.DefaultMember("GetPointData")]
  public interface Point2d
  {
    /// <summary>
    /// Coords crosses as an in-out SAFEARRAY of doubles. After the call, the caller's variable
    /// holds the array produced by the marshaled result, so read it from there.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(0)]
    void GetPointData([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, 
                                                                                                                                                        SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_R8)] 
            ref double[] Coords);
  }
}
