/*
 * Declares a COM contract for an asynchronous result whose payload is a list of item tags. It
 * follows the same layout as the other result contracts: the inherited async members first, then
 * the record result list, then the tag list accessors. One tag can be read as the first entry or
 * looked up by a GUID string.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    /// <summary>
    /// Uses an IUnknown-only vtable, so slot positions, not names, are what COM callers bind to.
    /// </summary>
    [ComVisibleAttribute(true), GuidAttribute("18A7F627-FE8E-47D9-A7BB-EA459E048602"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ItemTagsResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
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
        /// <summary>
        /// Returns the generic record result list, which is kept separately from the typed tag list
        /// that SetItemTags stores.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IEDM_RecordResultList GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDM_RecordResultList argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetItemTags();
        void SetItemTags([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemTag GetFirstItemTag();
        /// <summary>
        /// The GUID string is copied into a BSTR for the call only. The result is marshaled back as
        /// an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemTag GetItemTagByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);
    }
}
