/*
 * Declares a read-only COM interface for one vertex: its kind, its arc direction, its x and y
 * coordinates, and for arcs a radius plus start and end angles. Each getter is forwarded by the
 * runtime to the underlying COM object, and nothing is computed in .NET code.
 */
namespace Lordalia.LE {
#pragma warning disable 1573, 1591
#region IZDG_Vertex
/// <summary>
/// This interface inherits nothing, so its vtable starts directly with Type at DispId 0x60020000.
/// Reordering the members shifts the slots and misroutes the calls.
/// </summary>
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("71E21E6B-A02D-429B-92E0-2321CD4A5EAC")]
[System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
public interface IZDG_Vertex {
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60020000)]
    [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_VERTEX_TYPE")]
    Lordalia.LE.ZDG_VERTEX_TYPE Type {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020000)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_VERTEX_TYPE")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// Direction uses ZDG_ARC_DIRECTION, whose only named values are 0 (ZDG_ARC_CCW) and 1
    /// (ZDG_ARC_CW). Any other integer is cast through unchecked.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60020001)]
    [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ARC_DIRECTION")]
    Lordalia.LE.ZDG_ARC_DIRECTION Direction {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020001)]
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ARC_DIRECTION")]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// x and y are declared in lower case, and C# callers must use that exact casing.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60020002)]
    System.Int32 x {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020002)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60020003)]
    System.Int32 y {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020003)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// Radius is an Int32, while StartAngle and EndAngle are Doubles, and no conversion between
    /// them happens here.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60020004)]
    System.Int32 Radius {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020004)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60020005)]
    System.Double StartAngle {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020005)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60020006)]
    System.Double EndAngle {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020006)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
}

#endregion

#pragma warning restore 1573, 1591
}
