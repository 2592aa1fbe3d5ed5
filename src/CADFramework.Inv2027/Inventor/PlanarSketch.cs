/*
 * Describes one 2D sketch on the COM side. It holds a type tag, an editable name, and the
 * collections of arcs, lines, points, ellipses and circles drawn in it, plus a Delete call. Every
 * member is dispatched by id through IDispatch. The geometry getters return interface pointers
 * that the runtime wraps, and SketchPoints in turn lets new points be added.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("2c16787f-83ff-11d4-8ddb-0010b541caa8")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  [System.Reflection.DefaultMember("Type")]
  public partial interface PlanarSketch
  {
    /// <summary>
    /// Id 0 is both the default member and Type, so an unqualified late-bound read of a sketch
    /// yields its object type.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0)]
    ObjectTypeEnum Type
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(0)]
      get;
    }
    /// <summary>
    /// Name is read and written as a BSTR through one shared id.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83890694)]
    string Name
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83890694)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
      // The setter marshals the new name in as a BSTR and returns nothing.
      [param: System.Runtime.InteropServices.In()]
      [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83890694)]
      set;
    }
    /// <summary>
    /// Each geometry getter from here on returns a separate collection interface for one kind of
    /// sketch entity, each under its own id.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83890699)]
    SketchArcs SketchArcs
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83890699)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    [System.Runtime.InteropServices.DispId(83890690)]
    SketchLines SketchLines
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83890690)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// SketchPoints also offers Add, which takes a Point2d and returns the new SketchPoint.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83890691)]
    SketchPoints SketchPoints
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83890691)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    [System.Runtime.InteropServices.DispId(83890701)]
    SketchEllipses SketchEllipses
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83890701)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    [System.Runtime.InteropServices.DispId(83890703)]
    SketchCircles SketchCircles
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83890703)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// Delete is a dispatch method with no arguments and no return value, so nothing in its
    /// signature reports the outcome.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(83890710)]
    void Delete();
  }
}
