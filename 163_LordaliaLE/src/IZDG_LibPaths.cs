/*
 * Declares a COM collection: Count gives its size, the indexer fetches one element by integer ID,
 * and GetEnumerator lets C# foreach walk the elements. Elements come back as IDispatch typed as
 * object, so callers cast each one to the interface they need.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Lordalia.LE
{
    [Guid("FFE0C5F3-DDDE-11D3-A795-00A0C96E4F98")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IZDG_LibPaths : Lordalia.LE.IZDG_EnumObj
    {
        [DispId(1610743808)]
        object Application
        {
            [DispId(1610743808)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743809)]
        object Parent
        {
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743810)]
        int Count
        {
            [DispId(1610743810)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// DispId 0 is the standard default-member ID, so late-bound callers can index the
        /// collection without naming a member; whether ulID starts at 0 or 1 is decided by the
        /// native side.
        /// </summary>
        [DispId(0)]
        object this[[In] int ulID]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// DispId -4 is the standard new-enumerator ID; the custom marshaler wraps the native
        /// IEnumVARIANT as an IEnumerator, and new marks this member as hiding any same-named
        /// member that IZDG_EnumObj brings in.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie = "", MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new global::System.Collections.IEnumerator GetEnumerator();
    }
}
