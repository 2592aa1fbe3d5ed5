/*
 * Gives managed code typed, late-bound access to a part document held by a COM server. Calls go
 * through IDispatch by dispatch id, strings cross as BSTRs and object members as interface
 * pointers. A caller reaches the part's geometry through ComponentDefinition and its metadata
 * through PropertySets, then PropertySet, then Property. Update2 asks the server to rebuild the
 * model.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("29f0d463-c114-11d2-b77f-0060b0f159ef")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  [System.Reflection.DefaultMember("Type")]
  public partial interface PartDocument
  {
    /// <summary>
    /// Dispatch id 0 is the default member, matching the DefaultMember attribute above. Late-bound
    /// callers that use the object without naming a member therefore get Type.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0)]
    ObjectTypeEnum Type
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(0)]
      get;
    }
    [System.Runtime.InteropServices.DispId(50332172)]
    DocumentTypeEnum DocumentType
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50332172)]
      get;
    }
    /// <summary>
    /// DisplayName is read and written as a BSTR. The getter and the setter share one dispatch id
    /// and differ only in being a property get or a property put call.
    /// </summary>
    [System.Runtime.InteropServices.DispId(50332161)]
    string DisplayName
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50332161)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
      // The new name is passed in only, marshaled to a BSTR, and the setter returns nothing.
      [param: System.Runtime.InteropServices.In()]
      [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50332161)]
      set;
    }
    /// <summary>
    /// Document properties start here. Index this collection to get a PropertySet, then index that
    /// to get a Property whose Value can be read or set.
    /// </summary>
    [System.Runtime.InteropServices.DispId(50332191)]
    PropertySets PropertySets
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50332191)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// InternalName is read-only, unlike DisplayName, because no setter is declared.
    /// </summary>
    [System.Runtime.InteropServices.DispId(50332263)]
    string InternalName
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50332263)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }
    [System.Runtime.InteropServices.DispId(50332203)]
    UnitsOfMeasure UnitsOfMeasure
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50332203)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// Update2 is a method rather than a property, so the attributes sit on it directly.
    /// AcceptErrorsAndContinue defaults to true, so a C# call written as Update2() passes true. The
    /// bool result is whatever the server returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(50332235)]
    bool Update2([System.Runtime.InteropServices.In()] 
            bool AcceptErrorsAndContinue = true);
    [System.Runtime.InteropServices.DispId(50332215)]
    BrowserPanes BrowserPanes
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50332215)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// ComponentDefinition links to PartComponentDefinition, through which bodies, features and
    /// sketches are reached.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83886338)]
    PartComponentDefinition ComponentDefinition
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83886338)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    /// <summary>
    /// DisplaySettings comes back as a wrapped interface pointer, like every interface-typed getter
    /// in this document type.
    /// </summary>
    [System.Runtime.InteropServices.DispId(83886356)]
    DisplaySettings DisplaySettings
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(83886356)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
  }
}
