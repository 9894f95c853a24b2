/*
 * Wraps a COM collection of dialogs. Count gives its size, the default indexer fetches one entry
 * as an IDispatch object, and GetEnumerator lets foreach walk the entries. Application and Parent
 * come back late-bound, so callers cast them or use dynamic to reach their members.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    [ComImport]
    [Guid("A0D6ABC4-B0F1-11D3-A787-00A0C96E4F98")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_Dialogs : IZDG_EnumObj
    {
        [DispId(1610743808)]
        object Application
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743809)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743810)]
        int Count { get; }

        /// <summary>
        /// DispId 0 makes this the default member, so script clients can write Dialogs(id).
        /// </summary>
        [DispId(0)]
        object this[[In] int ulID]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// DispId -4 is the standard new-enum id; the custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }
}
