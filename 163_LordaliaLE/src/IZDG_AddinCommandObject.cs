/*
 * Declares how .NET code reaches one command of an add-in through COM interop. The command is read
 * through getters for its name, description, numeric identifier and status, and Execute runs it.
 * None of the members has a managed body, so every call goes straight to the native object, and
 * the declaration order and dispatch IDs must match its type library.
 */
namespace Lordalia.LE;

using global::System;
using global::System.Runtime.InteropServices;

/// <summary>
/// The runtime passes this GUID to QueryInterface whenever a COM object is cast to this interface,
/// so changing it breaks every cast.
/// </summary>
[global::System.Runtime.InteropServices.Guid("6401F76A-999D-4A09-8754-B67B409EDDCB")]
[global::System.Runtime.InteropServices.ComImport()]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4288)]
public interface IZDG_AddinCommandObject {
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))]
string Name { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))] [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))]
string Description { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))] [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))]
int CommandID { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))] get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020003))]
int Status { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020003))] get;}

/// <summary>
/// Execute takes no arguments and returns nothing. A failing HRESULT from the native side is raised
/// by the runtime as a managed exception rather than being returned.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020004))]
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
void Execute();
}
