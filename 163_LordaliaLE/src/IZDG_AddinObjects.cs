/*
 * Declares how .NET code reaches a COM collection of add-ins, layered on the IZDG_EnumObj
 * interface. It mirrors the command collection: application and parent objects, a count, a default
 * indexer by numeric ID, and an enumerator for foreach. Items come back as IDispatch objects,
 * unlike the typed IZDG_AddinObject results of the add-in manager's lookups.
 */
namespace Lordalia.LE;

using global::System;
using global::System.Runtime.InteropServices;

[global::System.Runtime.InteropServices.Guid("CF6D2B74-B975-4163-B29B-F1BF0800129D")]
[global::System.Runtime.InteropServices.ComImport()]
[global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)4288)]
public interface IZDG_AddinObjects : IZDG_EnumObj {
/// <summary>
/// Application and Parent are late-bound references returned as plain objects, and the caller casts
/// them as needed.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))]
object Application { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020000))]get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))]
object Parent { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020001))]get;}

[global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))]
int Count { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [global::System.Runtime.InteropServices.DispIdAttribute(unchecked((int)0x60020002))]get;}

/// <summary>
/// DISPID 0 marks this as the default member, so automation clients can write addins(id). The
/// result is a plain object, and casting it to an interface runs QueryInterface, which throws
/// InvalidCastException if the object does not support that interface.
/// </summary>
[global::System.Runtime.InteropServices.DispIdAttribute(0)]
object this[[global::System.Runtime.InteropServices.In] int ulID] {
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)] [global::System.Runtime.InteropServices.DispIdAttribute(0)]get;}

/// <summary>
/// DISPID -4 is the standard enumerator ID. The custom marshaler turns the native IEnumVARIANT into
/// a managed IEnumerator, so foreach yields each item as an object.
/// </summary>
[global::System.Runtime.InteropServices.DispId(-4)]
[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]

global::System.Collections.IEnumerator GetEnumerator() ;
}
