/*
 * Declares how .NET code reaches a COM collection of add-in commands, layered on the IZDG_EnumObj
 * interface. It gives the owning application and parent objects, an item count, item lookup by
 * numeric ID, and enumeration. A caller can walk it with foreach, which goes through
 * GetEnumerator, or read Count and fetch items one at a time through the indexer.
 */
namespace Lordalia.LE;

using global::System;
using global::System.Runtime.InteropServices;

[global::System.Runtime.InteropServices.Guid("0C58FD0F-DABB-4008-898E-48A91B59E4C6")]
[global::System.Runtime.InteropServices.ComImport()]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4288)]
public interface IZDG_AddinCommandObjects : IZDG_EnumObj {
/// <summary>
/// Application and Parent return late-bound IDispatch references as plain objects, and the caller
/// casts them to the interface it needs.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))]
object Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))]get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))]
object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))]get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))]
int Count { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))]get;}

/// <summary>
/// DISPID 0 makes this the collection's default member, so automation clients can write
/// collection(id). The item comes back as a plain IDispatch object, and casting it to a specific
/// interface performs a QueryInterface that throws InvalidCastException if the object lacks that
/// interface.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(0)]
object this[[global::System.Runtime.InteropServices.In] int ulID] { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(0)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] get;}
/// <summary>
/// DISPID -4 is the standard new-enumerator ID. The custom marshaler wraps the native IEnumVARIANT
/// in a managed IEnumerator, which is what lets foreach work over the collection.
/// </summary>
[global::System.Runtime.InteropServices.DispId(-4)]
[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]

global::System.Collections.IEnumerator GetEnumerator();
}
