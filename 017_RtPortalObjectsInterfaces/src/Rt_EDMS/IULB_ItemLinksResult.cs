/*
 * Declares a COM interface, reached through an IUnknown vtable, for an asynchronous result that
 * holds a record result list and a list of item links. It can be polled with IsDone or waited on
 * with WaitUntilDone, and it also looks up the first link or one link by GUID string.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [ComVisible(true)]
    [Guid("25B7550E-A4BE-4C4C-828C-1C691DFF91F4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ItemLinksResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        /// <summary>
        /// Interop does not lay out inherited members, so the base interfaces' methods are
        /// redeclared first, in vtable order; I1 marshals this bool as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDone();

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();

        void CancelCallback();

        [return: MarshalAs(UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Result GetOutput();

        [return: MarshalAs(UnmanagedType.BStr)]
        string VaultGUID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_RecordResultList GetResult();

        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RecordResultList argValue);

        /// <summary>
        /// Returns the links as an untyped interface list; the two lookups below return typed
        /// links.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetItemLinks();

        void SetItemLinks([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ItemLink GetFirstItemLink();

        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ItemLink GetItemLinkByGUID([In] [MarshalAs(UnmanagedType.BStr)] string argGUID);
    }
}
