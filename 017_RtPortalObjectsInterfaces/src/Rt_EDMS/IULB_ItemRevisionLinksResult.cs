/*
 * Declares a COM contract for an asynchronous result whose payload is a list of item revision
 * links. It follows the same vtable order as the other result contracts: first the repeated async
 * base members, then the record result list, then the typed list accessors. It offers two ways to
 * read one link: the first entry of the list, or a lookup by a GUID string.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    /// <summary>
    /// The IUnknown-only layout gives no IDispatch access, so late-bound script clients cannot call
    /// these members by name.
    /// </summary>
    [ComVisibleAttribute(true), GuidAttribute("BDD66F11-8365-407B-9186-20929309DB33"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ItemRevisionLinksResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDone();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IEDM_AsyncContext GetContext();
        void CancelCallback();
        [return: MarshalAs(UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IEDM_Result GetOutput();
        [return: MarshalAs(UnmanagedType.BStr)]
        string VaultGUID();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IEDM_RecordResultList GetResult();
        /// <summary>
        /// The setter takes a COM interface pointer. Which object owns the list after the call is
        /// left to the implementation.
        /// </summary>
        void SetResult([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDM_RecordResultList argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetItemRevisionLinks();
        void SetItemRevisionLinks([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);
        /// <summary>
        /// Returns one link without indexing into the IInterfaceList that GetItemRevisionLinks
        /// exposes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevisionLink GetFirstItemRevisionLink();
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevisionLink GetItemRevisionLinkByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);
    }
}
