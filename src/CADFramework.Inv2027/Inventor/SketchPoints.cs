/*
 * Holds a sketch's points and lets new ones be created. Add takes a Point2d position and returns
 * the created SketchPoint.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("8006A024-ECC4-11d4-8DE9-0010B541CAA8")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  [System.Reflection.DefaultMember("Item")]
  public interface SketchPoints : System.Collections.IEnumerable
  {
    /// <summary>
    /// Point goes in as an interface pointer. HoleCenter is optional and defaults to true, so
    /// Add(p) sends true. Pass false explicitly to create the point with that flag off.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(83896833)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    SketchPoint Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            Point2d Point, [System.Runtime.InteropServices.In()] 
            bool HoleCenter = true);
  }
}
