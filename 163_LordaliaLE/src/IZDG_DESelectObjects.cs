/*
 * Declares a managed view of a COM dual interface for a collection of select objects, so .NET code
 * can call it either through the vtable or through IDispatch. Callers read the collection's kind
 * from Type, look up property labels, read Count, fetch elements by ID and enumerate with foreach.
 * All of these members are implemented by the COM object itself.
 */
namespace Lordalia.LE
{
  /// <summary>
  /// ComImport with this GUID binds the interface to an existing COM interface ID, and the GUID
  /// must match that ID or QueryInterface for it fails.
  /// </summary>
  [System.Runtime.InteropServices.ComImport]
  [System.Runtime.InteropServices.GuidAttribute("D40EB207-2E19-4B9A-A5C0-EF3E4BF34345")]
  [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual |
    System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible |
    System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
  public interface IZDG_DESelectObjects: System.Collections.IEnumerable
  {
    /// <summary>
    /// For a ComImport interface, the vtable slots follow declaration order, so members must not be
    /// reordered, and each DispId must match the type library.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60020000)]
    _ZDG_DE_SELECT_OBJECT_TYPE Type
    {
      [System.Runtime.InteropServices.DispId(0x60020000)]
      [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }
    /// <summary>
    /// IndexerName publishes this two-argument indexer as the PropLabel property, and the label
    /// returns as a BSTR marshaled to string.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60020001)]
    [System.Runtime.CompilerServices.IndexerName("PropLabel")]
    string this[[System.Runtime.InteropServices.In] _ZDG_DE_SELECT_OBJECT_TYPE Type, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropName]
    {
      [System.Runtime.InteropServices.DispId(0x60020001)]
      [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }
    /// <summary>
    /// SpecialName marks this as the getter of a SysPropLabel property, and its VARIANT result
    /// arrives as object.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x60020002)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
    [System.Runtime.CompilerServices.MethodImpl(
      System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.CompilerServices.SpecialName]
    object get_SysPropLabel([System.Runtime.InteropServices.In] _ZDG_DE_SYS_PROP_TYPE Type);
    [System.Runtime.InteropServices.DispId(0x60020003)]
    int Count
    {
      [System.Runtime.InteropServices.DispId(0x60020003)]
      [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }
    /// <summary>
    /// DispId 0 makes Item the default member, so late-bound callers can index the collection
    /// directly, and each element returns as an IDispatch object.
    /// </summary>
    [System.Runtime.InteropServices.DispId(0x00000000)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    [System.Runtime.CompilerServices.MethodImpl(
      System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.CompilerServices.SpecialName]
    object get_Item([System.Runtime.InteropServices.In] int ulID);
    /// <summary>
    /// DispId -4 is the standard new-enumerator ID, and the custom marshaler adapts the COM
    /// IEnumVARIANT to IEnumerator so foreach works.
    /// </summary>
    [System.Runtime.InteropServices.DispId(-4)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler,
      MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler,"
        + " CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [System.Runtime.CompilerServices.MethodImpl(
      System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    System.Collections.IEnumerator GetEnumerator();
  }
}
