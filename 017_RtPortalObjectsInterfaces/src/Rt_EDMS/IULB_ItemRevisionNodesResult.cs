/*
 * Declares a COM contract for an asynchronous result whose payload is a list of item revision
 * nodes. It shares the vtable prefix of the other result contracts: the repeated async base
 * members, then the record result list accessors. Unlike those contracts, it has no lookup by
 * GUID, so single nodes come from the first entry or from walking the IInterfaceList.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    /// <summary>
    /// Derives from both async bases, but COM sees only the members declared here, in this order.
    /// </summary>
    [ComVisibleAttribute(true), GuidAttribute("2EA69957-9DC1-4F60-B84D-328E51FF6F0C"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ItemRevisionNodesResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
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
        void SetResult([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDM_RecordResultList argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetItemRevisionNodes();
        void SetItemRevisionNodes([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);
        /// <summary>
        /// Returns the first node of the list. From it, deeper nodes are reached through GetNode on
        /// each node.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevisionNode GetFirstItemRevisionNode();
    }
}
