/*
 * Declares how .NET code reaches a COM add-in manager, the starting point for finding add-ins. It
 * reports the application and parent objects and the number of add-ins, and hands out the add-in
 * collection. It also finds an add-in by name or by position and reports whether an add-in ID is
 * registered. The name and position lookups return IZDG_AddinObject directly, while items from the
 * Addins collection come back as IDispatch objects that must be cast.
 */
namespace Lordalia.LE;

using global::System;
using global::System.Runtime.InteropServices;


/// <summary>
/// No InterfaceType is given, so the runtime binds members to vtable slots in the order they are
/// declared. Inserting, removing or reordering members would make calls land on the wrong native
/// method.
/// </summary>
[global::System.Runtime.InteropServices.Guid("ED967212-96CE-44AC-AD92-1A89567CD08A")]
[global::System.Runtime.InteropServices.ComImport()]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4288)]
public interface IZDG_AddinMgr {
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))]
object Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))]get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))]
object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))]
int AddinCount { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))]get;}

/// <summary>
/// Unlike Application and Parent, this getter is marshaled as a typed interface pointer, so it
/// needs no cast before use.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020003))]
IZDG_AddinObjects Addins { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020003))]get;}

/// <summary>
/// IndexerName sets the metadata name to Addin so the accessor lines up with the COM property. In
/// C# it is still written as mgr["name"], and the name is passed in as a BSTR.
/// </summary>
[System.Runtime.CompilerServices.IndexerNameAttribute("Addin")]
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020004))]
IZDG_AddinObject this [[global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [global::System.Runtime.InteropServices.In] string Name]  { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020004))]get;}

/// <summary>
/// The lookup by position is declared as a plain method named like a property getter, so C# calls
/// it as get_AddinByIndex(i). The COM object decides which index values are valid.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020005))]
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
[System.Runtime.CompilerServices.SpecialName]
IZDG_AddinObject get_AddinByIndex([global::System.Runtime.InteropServices.In] int Index) ;

/// <summary>
/// This check takes a numeric add-in ID rather than a name. Its bool result uses the default COM
/// marshaling for interface methods, a VARIANT_BOOL.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020006))]
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
[System.Runtime.CompilerServices.SpecialName]
bool get_IsRegistered([global::System.Runtime.InteropServices.In] int addinID) ;
}
