/*
 * Declares a COM contract for an asynchronous result whose payload is a list of item revision link
 * types. The first six members repeat the inherited async base members so that they take the
 * leading vtable slots in this order. The remaining members hold the payload as an IInterfaceList
 * with a getter and setter, and look up one link type by a GUID string.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    /// <summary>
    /// The Guid is the identity COM clients query for. With an IUnknown layout, slots follow
    /// declaration order, so inserting or reordering members breaks compiled callers.
    /// </summary>
    [ComVisibleAttribute(true), GuidAttribute("79A3CCE2-08A0-48A1-8AB5-DC53C111A08A"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ItemRevisionLinkTypesResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        /// <summary>
        /// I1 marshals the result as a one-byte boolean instead of the four-byte Win32 BOOL
        /// default.
        /// </summary>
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
        void SetResult([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDM_RecordResultList argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetItemRevisionLinkTypes();
        void SetItemRevisionLinkTypes([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);
        /// <summary>
        /// The GUID travels in as a BSTR and is not marshaled back. What comes back for an unknown
        /// GUID is decided by the implementing class.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevisionLinkType GetItemRevisionLinkTypeByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);
    }
}
