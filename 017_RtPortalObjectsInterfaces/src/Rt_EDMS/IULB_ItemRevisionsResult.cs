/*
 * Declares a COM contract for an asynchronous result whose payload is a list of item revisions.
 * The repeated async base members come first in the vtable, followed by the record result list and
 * the typed list getter and setter. One revision can be read as the first entry or found by a GUID
 * string.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    /// <summary>
    /// Keep this member order and Guid unchanged for any native or COM client already built against
    /// this interface.
    /// </summary>
    [ComVisibleAttribute(true), GuidAttribute("A7E2E9EC-AC82-4D97-A791-01E50BCD5D54"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ItemRevisionsResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDone();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IEDM_AsyncContext GetContext();
        void CancelCallback();
        /// <summary>
        /// One-byte boolean. The integer argument is passed by value with no marshaling attribute.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IEDM_Result GetOutput();
        [return: MarshalAs(UnmanagedType.BStr)]
        string VaultGUID();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IEDM_RecordResultList GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDM_RecordResultList argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetItemRevisions();
        void SetItemRevisions([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetFirstItemRevision();
        /// <summary>
        /// Takes the GUID as an input-only BSTR. The result is a single IULB_ItemRevision interface
        /// pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetItemRevisionByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);
    }
}
