/*
 * Declares how .NET code reaches a basic COM resource interface with three read-only getters: a
 * name copied from a BSTR, and the application and parent objects as IDispatch references.
 */
namespace Lordalia.LE;

using global::System;
using global::System.Runtime.InteropServices;

/// <summary>
/// The GUID is the interface ID used in QueryInterface, and the member order fixes the vtable
/// slots, so neither may change without the native definition changing too.
/// </summary>
[global::System.Runtime.InteropServices.Guid("FFE0C5F1-DDDE-11D3-A795-00A0C96E4F98")]
[global::System.Runtime.InteropServices.ComImport()]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4288)]
public interface IZDG_BaseRsc {
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))]
string Name { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))] [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] get;}

/// <summary>
/// Application and Parent return late-bound objects. Casting one to a specific interface performs
/// QueryInterface and throws InvalidCastException if the interface is not supported.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))]
object Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))]
object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] get;}
}
