/*
 * Declares a COM dual interface for a window exposed by the server, giving its name, its caption,
 * its application and parent objects, and its visibility. The runtime forwards every call, and
 * Visible is the only member that can be written.
 */
namespace Lordalia.LE {
#pragma warning disable 1573, 1591
#region IZDG_Window
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4288)))]
[System.Runtime.InteropServices.GuidAttribute("8DEE7550-6F93-11D2-A7C4-00A0C96E4F98")]
public interface IZDG_Window {
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60020000)]
    string Name {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020000)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60020001)]
    string Caption {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020001)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// Application and Parent are marshaled as IDispatch and typed as object. Callers must cast
    /// them to a known interface, or use late binding through dynamic, to reach their members.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60020002)]
    object Application {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020002)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    [System.Runtime.InteropServices.DispIdAttribute(0x60020003)]
    object Parent {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020003)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
    }
    
    /// <summary>
    /// Visible has both a getter and a setter, and the setter's value is passed In only. The value
    /// lives in the COM object, not in any .NET field, so a read after a write goes back to the
    /// server.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(0x60020004)]
    bool Visible {
        [System.Runtime.InteropServices.DispIdAttribute(0x60020004)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get;
        [System.Runtime.InteropServices.DispIdAttribute(0x60020004)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.InAttribute()]
        set;
    }
}

#endregion

#pragma warning restore 1573, 1591
}
