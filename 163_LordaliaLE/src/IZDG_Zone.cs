/*
 * Declares a COM dual interface for a zone object, which has an owner and an identity plus a
 * color, an origin choice, X and Y pitch, a start string for each axis, and an offset mode with X
 * and Y offsets. It inherits IZDG_Object but repeats that interface's first members, because a
 * ComImport interface lays out its vtable from its own declarations only. Every property is
 * read-only and is forwarded by the runtime to the COM object.
 */
namespace Lordalia.LE {
#pragma warning disable 1573, 1591
#region IZDG_Zone
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("23E7C93D-0FBB-4B36-A0AC-DAAE53C99BB3")]
[System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
public interface IZDG_Zone : Lordalia.LE.IZDG_Object {
    
    /// <summary>
    /// ObjectId, objectType and Owner must stay first and in this order, because they take the
    /// 0x6002 DispIds and the vtable slots used by the base members.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60020000)]
    Lordalia.LE.IZDG_ObjectId ObjectId {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020000)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60020001)]
    [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
    Lordalia.LE.ZDG_OBJECT_TYPE objectType {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020001)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60020002)]
    Lordalia.LE.IZDG_Object Owner {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020002)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// The zone's own settings occupy the 0x6003 group. IZDG_Text puts Boundary and Contains under
    /// the same prefix, so equal DispIds mean different members in the two interfaces.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60030000)]
    bool DrawFlag {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030000)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60030001)]
    System.Int32 Color {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030001)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// Origin, and later OffsetMode, are typed as enums, and the incoming integer is cast without
    /// validation.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60030002)]
    [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ZONE_ORIGIN")]
    Lordalia.LE.ZDG_ZONE_ORIGIN Origin {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030002)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ZONE_ORIGIN")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// PitchX and PitchY are Int32 values, one per axis. Nothing on the .NET side checks them for
    /// zero or negative values.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60030003)]
    System.Int32 PitchX {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030003)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60030004)]
    System.Int32 PitchY {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030004)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// StartCharX and StartCharY are strings rather than single chars, converted from BSTR. They
    /// can therefore carry more than one character, or none.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60030005)]
    string StartCharX {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030005)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60030006)]
    string StartCharY {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030006)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60030007)]
    [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ZONE_OFFSET_MODE")]
    Lordalia.LE.ZDG_ZONE_OFFSET_MODE OffsetMode {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030007)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ZONE_OFFSET_MODE")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// OffsetX and OffsetY are plain Int32 getters, and each is its own call into the COM object.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60030008)]
    System.Int32 OffsetX {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030008)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60030009)]
    System.Int32 OffsetY {
        [System.Runtime.InteropServices.DispIdAttribute(0x60030009)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
}

#endregion

#pragma warning restore 1573, 1591
}
