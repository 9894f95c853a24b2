/*
 * Declares a COM interop collection of dialogs that can be counted, indexed by an integer id, and
 * walked with foreach.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [Guid("A0D6ABC4-B0F1-11D3-A787-00A0C96E4F98")]
    [TypeLibType(4288)]
    [ComImport]
    public interface IZDG_Dialogs : IZDG_EnumObj
    {
        object Application { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743808)] get; }
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743809)] get; }
        int Count { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743810)] get; }
        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound callers can index the
        /// collection directly; each item arrives as an IDispatch object that the caller casts.
        /// </summary>
        [DispId(0)]
        object this[[In] int ulID] { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(0)] get; }
        /// <summary>
        /// DispId -4 is the standard new-enum id; the custom marshaler wraps the returned COM
        /// enumerator as an IEnumerator, and new hides the inherited GetEnumerator so foreach uses
        /// this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
}
