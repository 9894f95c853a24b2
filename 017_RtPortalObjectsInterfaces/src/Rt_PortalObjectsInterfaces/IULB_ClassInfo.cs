/*
 * Declares a COM-visible result interface that holds a list of portal objects for each kind, such
 * as workspaces, BomItem entries, quotes or permissions, along with a success flag and message.
 * Each kind has a Count, an indexed Get, a Clear, an Add and a Delete. A caller walks a list by
 * reading its count and then fetching entries by index. Add accepts the general IPortalObject
 * while Get returns the interface specific to that kind, so the implementation and its callers
 * must keep each list to one kind of object.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// The Guid is the interface ID that unmanaged clients bind to. InterfaceIsIUnknown gives a
    /// plain vtable with no IDispatch part, so the order of every member below is part of the
    /// binary contract.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9DB55725-8757-45CE-BF32-239AE77651DB")]
    public interface IULB_ClassInfo : IPRT_Result, IPortalObject
    {
        /// <summary>
        /// These base members are repeated because COM interop builds a managed interface's vtable
        /// only from what that interface itself declares. They take the first slots after IUnknown,
        /// so reordering them shifts every later method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
        /// <summary>
        /// Pointer-sized result whose meaning comes from the implementing class.
        /// </summary>
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)]string argValue);
        /// <summary>
        /// I1 marshals the flag as a single byte rather than as a four-byte BOOL.
        /// </summary>
        void SetSuccess([MarshalAs(UnmanagedType.I1)]bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        /// <summary>
        /// Each Count belongs to the list of the same name. Reading it before that kind's indexed
        /// Get or Delete lets a caller stay within the list; the index base is set by the
        /// implementing class.
        /// </summary>
        int GetWorkspacesCount();
        int GetCategoriesCount();
        int GetCategoryParametersCount();
        int GetParameterKindsCount();
        int GetBomItemsCount();
        int GetSourceItemsCount();
        int GetLocationsCount();
        int GetInventoryItemsCount();
        int GetQuotesCount();
        int GetQuoteItemsCount();
        int GetPurchaseOrdersCount();
        int GetPurchaseOrderItemsCount();
        int GetDItemsCount();
        int GetDItemRevisionsCount();
        int GetDItemDocumentsCount();
        int GetDocumentsCount();
        int GetLifeCycleStagesCount();
        int GetLifeCyclePhasesCount();
        int GetLifeCycleActionsCount();
        int GetPhaseChangesCount();
        int GetActionCheckItemsCount();
        int GetPhaseChangeCheckItemsCount();
        int GetSuppliersCount();
        int GetSupplierItemsCount();
        int GetDocumentRevisionsCount();
        int GetSupplierItemDocumentsCount();
        int GetSourceRelationshipsCount();
        int GetDocumentFoldersCount();
        int GetDocumentEditRecordsCount();
        /// <summary>
        /// The permission members are named Permissions, but the interface they return is
        /// IULB_PermissionData, so a text search for one name will not find the other.
        /// </summary>
        int GetPermissionsCount();
        /// <summary>
        /// Each indexed Get returns the entry as its kind's own interface, marshalled as a COM
        /// interface pointer. What happens for an index outside the list is decided by the
        /// implementing class, so a caller checks the matching Count first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Workspace GetWorkspaces(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Category GetCategories(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_CategoryParameter GetCategoryParameters(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ParameterKind GetParameterKinds(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_BomItem GetBomItems(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_SourceItem GetSourceItems(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Location GetLocations(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_InventoryItem GetInventoryItems(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Quote GetQuotes(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_QuoteItem GetQuoteItems(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_PurchaseOrder GetPurchaseOrders(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_PurchaseOrderItem GetPurchaseOrderItems(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DItem GetDItems(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DItemRevision GetDItemRevisions(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DItemDocument GetDItemDocuments(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Document GetDocuments(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_LifeCycleStage GetLifeCycleStages(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_LifeCyclePhase GetLifeCyclePhases(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_LifeCycleAction GetLifeCycleActions(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_PhaseChange GetPhaseChanges(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ActionCheckItem GetActionCheckItems(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_PhaseChangeCheckItem GetPhaseChangeCheckItems(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Supplier GetSuppliers(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_SupplierItem GetSupplierItems(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DocumentRevision GetDocumentRevisions(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_SupplierItemDocument GetSupplierItemDocuments(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_SourceRelationship GetSourceRelationships(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DocumentFolder GetDocumentFolders(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DocumentEditRecord GetDocumentEditRecords(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_PermissionData GetPermissions(int argIndex);
        /// <summary>
        /// Clear works on one kind at a time and there is no method that empties every list, so
        /// resetting the whole result takes one call per kind.
        /// </summary>
        void ClearWorkspaces();
        void ClearCategories();
        void ClearCategoryParameters();
        void ClearParameterKinds();
        void ClearBomItems();
        void ClearSourceItems();
        void ClearLocations();
        void ClearInventoryItems();
        void ClearQuotes();
        void ClearQuoteItems();
        void ClearPurchaseOrders();
        void ClearPurchaseOrderItems();
        void ClearDItems();
        void ClearDItemRevisions();
        void ClearDItemDocuments();
        void ClearDocuments();
        void ClearLifeCycleStages();
        void ClearLifeCyclePhases();
        void ClearLifeCycleActions();
        void ClearPhaseChanges();
        void ClearActionCheckItems();
        void ClearPhaseChangeCheckItems();
        void ClearSuppliers();
        void ClearSupplierItems();
        void ClearDocumentRevisions();
        void ClearSupplierItemDocuments();
        void ClearSourceRelationships();
        void ClearDocumentFolders();
        void ClearDocumentEditRecords();
        void ClearPermissions();
        /// <summary>
        /// Add takes the general IPortalObject, so the signature does not stop an object of another
        /// kind from entering a list whose Get returns a specific interface. Whether the object is
        /// checked, wrapped or copied is up to the implementing class.
        /// </summary>
        void AddWorkspaces([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddCategories([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddCategoryParameters([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddParameterKinds([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddBomItems([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddSourceItems([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddLocations([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddInventoryItems([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddQuotes([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddQuoteItems([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddPurchaseOrders([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddPurchaseOrderItems([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddDItems([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddDItemRevisions([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddDItemDocuments([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddDocuments([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddLifeCycleStages([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddLifeCyclePhases([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddLifeCycleActions([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddPhaseChanges([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddActionCheckItems([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddPhaseChangeCheckItems([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddSuppliers([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddSupplierItems([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddDocumentRevisions([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddSupplierItemDocuments([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddSourceRelationships([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddDocumentFolders([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddDocumentEditRecords([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void AddPermissions([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        /// <summary>
        /// Delete removes the entry at argIndex from that kind's list. Whether later entries shift
        /// down to close the gap is decided by the implementing class, so a loop that deletes by
        /// index must allow for it.
        /// </summary>
        void DeleteWorkspaces(int argIndex);
        void DeleteCategories(int argIndex);
        void DeleteCategoryParameters(int argIndex);
        void DeleteParameterKinds(int argIndex);
        void DeleteBomItems(int argIndex);
        void DeleteSourceItems(int argIndex);
        void DeleteLocations(int argIndex);
        void DeleteInventoryItems(int argIndex);
        void DeleteQuotes(int argIndex);
        void DeleteQuoteItems(int argIndex);
        void DeletePurchaseOrders(int argIndex);
        void DeletePurchaseOrderItems(int argIndex);
        void DeleteDItems(int argIndex);
        void DeleteDItemRevisions(int argIndex);
        void DeleteDItemDocuments(int argIndex);
        void DeleteDocuments(int argIndex);
        void DeleteLifeCycleStages(int argIndex);
        void DeleteLifeCyclePhases(int argIndex);
        void DeleteLifeCycleActions(int argIndex);
        void DeletePhaseChanges(int argIndex);
        void DeleteActionCheckItems(int argIndex);
        void DeletePhaseChangeCheckItems(int argIndex);
        void DeleteSuppliers(int argIndex);
        void DeleteSupplierItems(int argIndex);
        void DeleteDocumentRevisions(int argIndex);
        void DeleteSupplierItemDocuments(int argIndex);
        void DeleteSourceRelationships(int argIndex);
        void DeleteDocumentFolders(int argIndex);
        void DeleteDocumentEditRecords(int argIndex);
        /// <summary>
        /// DeletePermissions holds the last vtable slot. Members appended after it leave all
        /// existing slots in place, while inserting anywhere above shifts them.
        /// </summary>
        void DeletePermissions(int argIndex);
    }
}
