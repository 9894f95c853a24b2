/*
 * Declares the COM contracts for design-rule check results. A base result exposes the check
 * outcome, rule, violation, scope object and first primitive, and two derived forms add either a
 * second primitive or an integer value. An aggregator registers check notification handlers and
 * clears binary results.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The derived interfaces repeat every base member in the same order because a COM-imported
    /// interface's vtable is built only from its own declarations. The inherited slots must come
    /// first so that GetState_Prim2 lands after them.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("35CEC84B-F7BE-4BF5-9F17-05D2A0C0D4FE")]
    public interface IPCB_DRCBinaryResult : IPCB_DRCResult
    {
        int GetState_CheckResult();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Rule GetState_Rule();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ScopeObjectID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation GetState_Violation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ScopeObjectName();
        TObjectId GetState_ScopeObjectKind();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetState_Prim1();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsBinary();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetState_Prim2();
    }

    /// <summary>
    /// The scope object ID and name come back as BSTRs, which the marshaller converts to managed
    /// strings and then frees.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3770F9BD-6D12-4566-A179-B79FE5655B4E")]
    public interface IPCB_DRCResult
    {
        int GetState_CheckResult();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Rule GetState_Rule();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ScopeObjectID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation GetState_Violation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ScopeObjectName();
        TObjectId GetState_ScopeObjectKind();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetState_Prim1();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsBinary();
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("73DB0F12-A322-48DC-AF07-DC6A9AD4E182")]
    public interface IPCB_DRCResultAggregator
    {
        /// <summary>
        /// Both registration methods take the handler as an [In] interface pointer, and a managed
        /// handler is exposed to native code through a COM callable wrapper.
        /// </summary>
        void RegisterCheckNotificationHandler([MarshalAs(UnmanagedType.Interface), In] IRuleCheckNotificationHandler argHandler);
        void UnregisterCheckNotificationHandler([MarshalAs(UnmanagedType.Interface), In] IRuleCheckNotificationHandler argHandler);
        void BeginUpdate();
        void EndUpdate();
        void ClearBinaryResults();
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("D19E8258-86B0-4BED-A8FA-C22CE1519547")]
    public interface IPCB_DRCResultSingleValue : IPCB_DRCResult
    {
        int GetState_CheckResult();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Rule GetState_Rule();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ScopeObjectID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation GetState_Violation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ScopeObjectName();
        TObjectId GetState_ScopeObjectKind();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetState_Prim1();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsBinary();
        /// <summary>
        /// This is the only member beyond the base slots here, so it occupies the slot right after
        /// GetState_IsBinary.
        /// </summary>
        int GetState_Value();
    }
}
