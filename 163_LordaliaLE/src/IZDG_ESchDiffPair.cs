/*
 * Wraps a COM object that is readable and partly writable. Getters return a label, an enumerator
 * of related objects with its count, a property enumerator, and property objects found by position
 * or by name. Two plain methods check a pair of strings and write a value. Since the interface is
 * ComImport, every member maps to a native vtable slot in declaration order, which is why the base
 * members are restated at the top.
 */
namespace Lordalia.LE {
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  
  [TypeLibType(((short)(4160)))]
  [Guid("F1842F96-FBE0-4DA1-89CB-248A30D20758")]
  [ComImport()]
  public interface IZDG_ESchDiffPair : IZDG_ESchObject {
    
    // Original MIDL signature: [propget] HRESULT objectType([out, retval] ZDG_ESCH_OBJECT_TYPE* );
    [DispId(0x60020000)]
    [ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
    new ZDG_ESCH_OBJECT_TYPE objectType {
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        get;
    }
    
    // Original MIDL signature: [propget] HRESULT Owner([out, retval] IZDG_ESchObject** );
    [DispId(0x60020001)]
    IZDG_ESchObject Owner {
        [DispId(0x60020001)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    /// <summary>
    /// DispIds restart at 0x60030000 for members declared here, after the 0x60020000 pair restated
    /// from IZDG_ESchObject.
    /// </summary>
    [DispId(0x60030000)]
    string DiffPairLabel {
        [DispId(0x60030000)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60030001)]
    IZDG_ESchEnumObjects ENets {
        [DispId(0x60030001)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60030002)]
    int ENetCount {
        [DispId(0x60030002)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60030003)]
    IZDG_ESchEnumObjects Properties {
        [DispId(0x60030003)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    // Original MIDL signature: [propget, id(0x60030004)] HRESULT PropertyByIndex([in] long, [out, retval] IZDG_ESchProperty**);
    [IndexerName("PropertyByIndex")]
    [DispId(0x60030004)]
    IZDG_ESchProperty this[[In()] int Index] {
        [DispId(0x60030004)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Name lookup is a plain method, separate from the integer indexer above, so callers write
    /// get_Property(name) rather than obj[name].
    /// </summary>
    [DispId(0x60030005)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IZDG_ESchProperty get_Property([In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ESchDiffPair0000);

    [DispId(0x60030006)]
    int PropertyCount {
        [DispId(0x60030006)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Takes two BSTR inputs and returns a BSTR through the out parameter in addition to the bool
    /// result; a bool on a COM interface marshals as VARIANT_BOOL by default.
    /// </summary>
    [DispId(0x60030007)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool get_CheckBanCode([In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ESchDiffPair0001, [In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ESchDiffPair0002, [MarshalAs(UnmanagedType.BStr)] out string __MIDL__IZDG_ESchDiffPair0003);

    /// <summary>
    /// Unlike a property setter, this is an ordinary method called by name with both strings, and
    /// it is the only member here that sends data to the object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60030008)]
    void set_PropertyValue([In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ESchDiffPair0005, [In] [MarshalAs(UnmanagedType.BStr)] string p1);
  }
}
