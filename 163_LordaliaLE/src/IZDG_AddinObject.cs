/*
 * Declares how .NET code reaches one COM add-in. It exposes the add-in's name strings, file path,
 * description and type, its application and parent objects, its installed flag, and the commands
 * it provides. Commands can be reached three ways: through the AddinCommands collection, through
 * the AddinCommand indexer by name, or through get_AddinCommandByIndex by position. The last two
 * return IZDG_AddinCommandObject directly. Apart from Install and Uninstall, every member is a
 * read-only getter.
 */
namespace Lordalia.LE;

using global::System;
using global::System.Runtime.InteropServices;

/// <summary>
/// As with the other interfaces here, the GUID drives QueryInterface and the member order fixes the
/// vtable slots, so both must match the native definition.
/// </summary>
[global::System.Runtime.InteropServices.Guid("AE2F0E5B-A4D6-45DC-A8A0-F855F10F96C3")]
[global::System.Runtime.InteropServices.ComImport()]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4288)]
public interface IZDG_AddinObject {
/// <summary>
/// The string getters are marshaled from BSTRs, so each call returns a new managed string copied
/// from the native value.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))]
string Name { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))] [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))]
string FullName { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))] [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))]
string Path { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))] [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020003))]
string Description { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020003))] [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] get;}

/// <summary>
/// The _ZDG_ADDIN_TYPE enum is marshaled as its underlying integer. A native value with no matching
/// enum member still arrives and is kept as is, so switch statements need a default case.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020004))]
_ZDG_ADDIN_TYPE Type { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020004))]get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020005))]
object Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020005))] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020006))]
object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020006))] get;}

/// <summary>
/// Installed is a bool without MarshalAs on a COM interface getter, so it is marshaled as a
/// VARIANT_BOOL, and the native -1 true value reads as true.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020007))]
bool Installed { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020007))] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020008))]
int CommandCount { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020008))]get;}

/// <summary>
/// This getter returns the command collection as a typed interface pointer. Its indexer yields
/// plain IDispatch items, unlike the two typed lookups declared below.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020009))]
IZDG_AddinCommandObjects AddinCommands { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020009))]get;}

/// <summary>
/// IndexerName gives the accessor the metadata name AddinCommand. C# code still writes
/// addin["command name"], and the name is passed in as a BSTR.
/// </summary>
[System.Runtime.CompilerServices.IndexerNameAttribute("AddinCommand")]
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x6002000A))]
IZDG_AddinCommandObject this [[global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [global::System.Runtime.InteropServices.In] string Name]  {
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x6002000A))]get;}

/// <summary>
/// The lookup by position is a plain method named like a getter, called as
/// get_AddinCommandByIndex(i). The native object decides the valid range and what happens outside
/// it.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x6002000B))]
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
[System.Runtime.CompilerServices.SpecialName]
IZDG_AddinCommandObject get_AddinCommandByIndex([global::System.Runtime.InteropServices.In] int Index);

/// <summary>
/// Install takes no arguments and returns nothing. A failing HRESULT is raised as a managed
/// exception, so a call that returns normally reported success from the native side.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x6002000C))]
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
void Install();

/// <summary>
/// Uninstall is the counterpart of Install, with the same signature and the same error behaviour.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x6002000D))]
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
void Uninstall();
}
