/*
 * Declares a COM-visible, IUnknown-based interface for the result of a deletion. It carries a
 * status message and a success flag, the same object members that open the other result interfaces
 * here, and then thirty getters. Each getter returns an IResult_DeleteRecords for one record kind,
 * from workspaces through permissions. Callers reach every member only by vtable slot, so the GUID
 * and the declaration order together form the binary contract with native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// QueryInterface matches on this GUID as the interface ID, so changing it stops native callers
    /// from finding the interface. InterfaceIsIUnknown leaves out IDispatch, so each member is
    /// reached only by its position in the order declared below.
    /// </summary>
    [Guid("C0422AC1-13FF-4D5B-838B-FECF35F1D8F9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface  IResult_ULB_DeleteRecords : IPRT_Result
    {
        /// <summary>
        /// COM interop does not carry inherited members into this vtable. These eight are restated
        /// here so that they take the first slots after IUnknown, in the same order as in
        /// IResult_ULB_Records.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();

        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        /// <summary>
        /// Returns a pointer-sized value with no marshaling or lifetime handling. It is 4 bytes in
        /// a 32-bit process and 8 bytes in a 64-bit one.
        /// </summary>
        IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();

        /// <summary>
        /// With BStr, interop allocates a BSTR copy of the string for the call and frees it
        /// afterwards. Returned BSTRs are converted to managed strings and freed in the same way.
        /// </summary>
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// I1 marshals the flag as a single byte rather than the default four-byte Win32 BOOL, so
        /// the native signature must use a one-byte boolean.
        /// </summary>
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();

        /// <summary>
        /// Each getter returns a COM interface pointer wrapped for managed use. A null pointer from
        /// the native side arrives as null rather than as an error.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedWorkspaces();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedCategories();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedCategoryParameters();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedParameterKinds();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedBomItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedSourceItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedLocations();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedInventoryItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedQuotes();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedQuoteItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedPurchaseOrders();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedPurchaseOrderItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedDItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedDItemRevisions();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedDItemDocuments();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedDocuments();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedLifeCycleStages();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedLifeCyclePhases();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedLifeCycleActions();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedPhaseChanges();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedActionCheckItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedPhaseChangeCheckItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedSuppliers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedSupplierItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedDocumentRevisions();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedSupplierItemDocuments();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedSourceRelationships();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedDocumentFolders();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedDocumentEditRecords();

        /// <summary>
        /// A new record kind belongs after this last getter. Inserting one earlier would shift
        /// every later slot away from where compiled callers expect it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_DeleteRecords GetDeletedPermissions();

    }

}
