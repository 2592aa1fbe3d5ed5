/*
 * Declares late-bound COM access to a part's component definition. Each read-only property maps to
 * a dispatch id, and reading it returns another COM interface: surface bodies, occurrences,
 * features, reference components, sketches, the representations manager or model states. No
 * managed code runs here. The runtime builds a wrapper that forwards each getter to the COM object
 * by its id, so the ids must match what the server expects.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("da33f1a3-7c3f-11d3-b794-0060b0f159ef")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public partial interface PartComponentDefinition
  {
    /// <summary>
    /// The property and its getter carry the same dispatch id. Keep the two equal, because the call
    /// is routed by this number and not by the member name.
    /// </summary>
    [System.Runtime.InteropServices.DispId(67113265)]
    SurfaceBodies SurfaceBodies
    {
      // InternalCall means the runtime supplies the body. PreserveSig keeps the signature as
      // written instead of rewriting it around an HRESULT return.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(67113265)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// Occurrences comes back as a COM interface pointer, which the runtime wraps for managed use.
    /// </summary>
    [System.Runtime.InteropServices.DispId(67113268)]
    ComponentOccurrences Occurrences
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(67113268)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// Features returns PartFeatures, which can be counted and enumerated.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83886593)]
    PartFeatures Features
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83886593)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    [System.Runtime.InteropServices.DispId(83886605)]
    ReferenceComponents ReferenceComponents
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83886605)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// Sketches is typed as PlanarSketches, whose indexer and Count give access to each
    /// PlanarSketch in the part.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83886599)]
    PlanarSketches Sketches
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83886599)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    [System.Runtime.InteropServices.DispId(83886630)]
    RepresentationsManager RepresentationsManager
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83886630)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// ModelStates follows the same pattern as the getters above; only its id and return type
    /// differ.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83886641)]
    ModelStates ModelStates
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83886641)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
  }
}
