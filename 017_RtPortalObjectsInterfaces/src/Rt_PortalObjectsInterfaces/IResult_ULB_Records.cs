/*
 * Declares the COM-visible, IUnknown-based read counterpart of the deletion result. It has the
 * same eight message, success and object members, then twenty-five getters, each returning its own
 * typed IResult_GetULB_ interface for one record kind. IResult_ULB_DeleteRecords has getters for
 * lifecycle stages, phases and actions and for both check-item kinds. This interface has none of
 * those five.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{


    /// <summary>
    /// This GUID differs from the deletion result's, so QueryInterface tells the two interfaces
    /// apart even though their first eight members line up.
    /// </summary>
    [Guid("FB75366D-F1B4-46AD-BEDF-FA288BE2FADF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IResult_ULB_Records: IPRT_Result
    {
        /// <summary>
        /// These eight take the same slots, with the same signatures, as the first eight members of
        /// IResult_ULB_DeleteRecords.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();

        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();

        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();

        /// <summary>
        /// Each getter returns a COM interface pointer, and a null pointer comes back as null.
        /// Every getter has a distinct return type, unlike the single shared type in the deletion
        /// result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_Workspaces GetWorkspaces();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_Categories GetCategories();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_CategoryParameters GetCategoryParameters();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_ParameterKinds GetParameterKinds();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_BomItems GetBomItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_SourceItems GetSourceItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_Locations GetLocations();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_InventoryItems GetInventoryItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_Quotes GetQuotes();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_QuoteItems GetQuoteItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_PurchaseOrders GetPurchaseOrders();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_PurchaseOrderItems GetPurchaseOrderItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_DItems GetDItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_DItemRevisions GetDItemRevisions();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_DItemDocuments GetDItemDocuments();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_Documents GetDocuments();

        /// <summary>
        /// Phase changes come right after documents here, but the deletion result puts three
        /// lifecycle getters in between. So this is the 17th getter here and the 20th there, and
        /// like-named getters do not share slot numbers across the two interfaces.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_PhaseChanges GetPhaseChanges();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_Suppliers GetSuppliers();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_SupplierItems GetSupplierItems();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_DocumentRevisions GetDocumentRevisions();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_SupplierItemDocuments GetSupplierItemDocuments();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_SourceRelationships GetSourceRelationships();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_DocumentFolders GetDocumentFolders();

        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_DocumentEditRecords GetDocumentEditRecords();

        /// <summary>
        /// This is the last slot, so a new getter belongs below it to keep every existing position
        /// fixed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IResult_GetULB_Permissions GetPermissions();

    }

}
