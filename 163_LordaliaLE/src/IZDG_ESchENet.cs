namespace Lordalia.LE {
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  
  /// <summary>
  /// Electrical net in the schematic. Like the others, call dispatch depends on member order, so
  /// new members may only be added at the end.
  /// </summary>
  [TypeLibType(((short)(4160)))]
  [Guid("2036A2E7-619C-43A2-B00D-9E1A34683EF4")]
  [ComImport()]
  public interface IZDG_ESchENet : IZDG_ESchObject {
    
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
    [DispId(0x60030000)]
    string ENetLabel {
        [DispId(0x60030000)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// An enumerator over the names of the nets that make up this electrical net. The indexer below
    /// reads the same names one at a time by position.
    /// </summary>
    [DispId(0x60030001)]
    IZDG_ESchEnumStrings NetLabels {
        [DispId(0x60030001)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    // Original MIDL signature: [propget, id(0x60030002)] HRESULT NetLabelByIndex([in] long, [out, retval] BSTR*);
    [IndexerName("NetLabelByIndex")]
    [DispId(0x60030002)]
    string this[[In()] int Index] {
        // A plain indexed propget returning a BSTR, marshalled to a managed string.
        [DispId(0x60030002)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    /// <summary>
    /// Count that goes with the NetLabelByIndex indexer. Valid indexes depend on the native side
    /// and are not checked here.
    /// </summary>
    [DispId(0x60030003)]
    int NetCount {
        [DispId(0x60030003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    [DispId(0x60030004)]
    IZDG_ESchEnumObjects Properties {
        [DispId(0x60030004)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    // Original MIDL signature: [propget, id(0x60030005)] HRESULT PropertyByIndex([in] long, [out, retval] IZDG_ESchProperty**);
    [DispId(0x60030005)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IZDG_ESchProperty get_PropertyByIndex([In()] int Index);
    
    // Original MIDL signature: [propget, id(0x60030006)] HRESULT Property([in] BSTR, [out, retval] IZDG_ESchProperty** );
    [DispId(0x60030006)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IZDG_ESchProperty get_Property([In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ESchENet0000);
    /// <summary>
    /// Count that goes with get_PropertyByIndex.
    /// </summary>
    [DispId(0x60030007)]
    int PropertyCount {
        [DispId(0x60030007)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
    
    // Original MIDL signature: [propget, id(0x60030008)] HRESULT CheckBanCode([in] BSTR, [in] BSTR, [out] BSTR*, [out, retval] VARIANT_BOOL* );
    [DispId(0x60030008)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool get_CheckBanCode([In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ESchENet0001, [In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ESchENet0002, [MarshalAs(UnmanagedType.BStr)] out string __MIDL__IZDG_ESchENet0003);
    
    // Original MIDL signature: HRESULT PropertyValue([in] BSTR, [in] BSTR);
    [DispId(0x60030009)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void set_PropertyValue([In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ESchENet0005, [In] [MarshalAs(UnmanagedType.BStr)] string p1);
    
    // Original MIDL signature: [propget, id(0x6003000a)] HRESULT ObjectIdsByIndex([in] long, [out] BSTR*, [out, retval] IZDG_ESchEnumStrings**);
    [DispId(0x6003000a)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IZDG_ESchEnumStrings get_ObjectIdsByIndex([In()] int Index, [MarshalAs(UnmanagedType.BStr)] out string pNetLabel);
  }
}
