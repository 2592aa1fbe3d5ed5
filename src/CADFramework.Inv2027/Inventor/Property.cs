/*
 * Represents one named document property, with a read-only Name and a Value that can be read and
 * written. Value crosses as a VARIANT, so it carries whatever type the server stores, and the
 * caller has to cast it.
 */
namespace Inventor
{
  [System.Runtime.InteropServices.ComImport()]
  [System.Runtime.InteropServices.Guid("73f35cc9-ed6e-11d2-b785-0060b0f159ef")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
  public partial interface Property
  {
    /// <summary>
    /// Name comes back as a BSTR and has no setter.
    /// </summary>
    [System.Runtime.InteropServices.DispId(50339074)]
    string Name
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50339074)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }
    /// <summary>
    /// Value is marshaled as a VARIANT both ways, so a string or number held in the variant
    /// surfaces as the matching boxed .NET value.
    /// </summary>
    [System.Runtime.InteropServices.DispId(50339075)]
    object Value
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50339075)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
      get;
      // Assigning Value converts the .NET object into a VARIANT on the way in, and nothing is
      // returned.
      [param: System.Runtime.InteropServices.In()]
      [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [System.Runtime.InteropServices.DispId(50339075)]
      set;
    }
  }
}
