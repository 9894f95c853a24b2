/*
 * Declares nine COM-visible interfaces for portal records: lifecycle phase and stage, location,
 * parameter kind, permission data, phase change and its check items, and purchase order and its
 * items. Each interface opens with the same block of twelve members for copying, object address,
 * class name, two timestamps and two GUID strings. That block is followed by the type's own
 * setters and then its getters. Because the interfaces are IUnknown-based, the order of
 * declaration fixes the vtable layout that native clients compile against. Every string crosses as
 * a BSTR, and every bool crosses as a single byte.
 */
using System.Runtime.InteropServices;
using System;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// The Guid value is this interface's IID, which clients pass to QueryInterface, so it must not
    /// change once clients exist. InterfaceIsIUnknown exposes only a vtable and no IDispatch, so
    /// clients must bind early. Without PreserveSig, each method becomes an HRESULT-returning slot:
    /// managed exceptions turn into failing HRESULTs, and failing HRESULTs from native
    /// implementations surface as exceptions.
    /// </summary>
    [ComVisible(true), Guid("7B48C95A-2F3F-4CE6-878E-EF0D7FA97A95"), 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_LifeCyclePhase : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// COM interop builds a derived interface's vtable only from the members declared in it.
        /// These shared members therefore take the first slots here, and moving or removing any of
        /// them shifts every later slot. The result is an IPortalObject interface pointer that
        /// managed callers receive wrapped in a runtime callable wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        /// <summary>
        /// The argument is an in-only interface pointer, so the callee cannot replace the caller's
        /// reference, although it can call methods on the object.
        /// </summary>
        void CopyTo([MarshalAs(UnmanagedType.Interface)]
            IPortalObject argSerializable);
        /// <summary>
        /// IntPtr is pointer-sized, 4 bytes in a 32-bit process and 8 bytes in a 64-bit one. The
        /// interface says nothing about what the value points to or how long it stays valid.
        /// </summary>
        IntPtr ObjectAddress();
        /// <summary>
        /// A returned BSTR belongs to the caller. The marshaler frees it for managed callers after
        /// copying it into a string, but native callers must free it themselves.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        /// <summary>
        /// Timestamps cross as raw 8-byte floating-point values with no conversion or validation,
        /// so caller and implementation must agree on the unit.
        /// </summary>
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        /// <summary>
        /// A null managed string is marshaled as a null BSTR, and an empty string as a zero-length
        /// BSTR. These are different pointers, so an implementation may treat them differently.
        /// </summary>
        void SetGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// The phase-specific slots begin here, right after the shared block; new members belong
        /// after the last getter so that existing slot positions stay fixed.
        /// </summary>
        void SetPhaseName([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetStageGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        /// <summary>
        /// The index crosses as text, not a number, so no numeric ordering is enforced: compared
        /// ordinally, "10" sorts before "9".
        /// </summary>
        void SetIndex([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        /// <summary>
        /// UnmanagedType.I1 overrides COM's default two-byte VARIANT_BOOL with a one-byte value: 0
        /// means false and any nonzero byte reads back as true.
        /// </summary>
        void SetIsPublic([MarshalAs(UnmanagedType.I1)]
            bool argValue);


        /// <summary>
        /// The getters come after all of the setters, so each getter's slot lies past the whole
        /// setter block rather than beside its matching setter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPhaseName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStageGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIndex();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsPublic();
    }
    
    /// <summary>
    /// Stage shares the twelve-member block with phase but has no description or stage GUID of its
    /// own. Its IID is different, so a pointer to one interface cannot be cast to the other even
    /// where the slots look alike.
    /// </summary>
    [ComVisible(true), Guid("6C68BB12-EEB2-4749-B4F0-2435A50F1B2D"), 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_LifeCycleStage : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]
            IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// The stage-specific slots start here and follow the same order of name, index, owner and
        /// public flag as the phase interface, but shifted because phase has two more members.
        /// </summary>
        void SetStageName([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetIndex([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetIsPublic([MarshalAs(UnmanagedType.I1)]
            bool argValue);


        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStageName();

        /// <summary>
        /// As with phase, the index is a BSTR, so any ordering or uniqueness rule lives outside
        /// this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIndex();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsPublic();
    }
    
    /// <summary>
    /// The location interface has no index; its own members are the name, description, owning GUID
    /// and public flag.
    /// </summary>
    [ComVisible(true), Guid("014CAFFF-E1A0-409C-A8D8-4780575F622D"), 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_Location : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]
            IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// The location-specific setters start here; their getters below follow in the same order.
        /// </summary>
        void SetLocationName([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetIsPublic([MarshalAs(UnmanagedType.I1)]
            bool argValue);


        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocationName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        /// <summary>
        /// A getter marshaled as I1 returns a single byte, so a native implementation that writes a
        /// wider value is read only through that one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsPublic();
    }
    
    /// <summary>
    /// Parameter kind has no public flag but adds a workspace-owner GUID, so its vtable after the
    /// shared block differs from the phase, stage and location layouts.
    /// </summary>
    [ComVisible(true), Guid("393271A6-A9E1-4C60-BF51-1C9EFEFEC817"), 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ParameterKind : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]
            IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        void SetParameterId([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        /// <summary>
        /// Values arrive as one BSTR. Any list structure has to be encoded in the string by the
        /// caller, because the interface has no collection type.
        /// </summary>
        void SetValues([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        /// <summary>
        /// The workspace-owner GUID is a separate slot from the owned-by GUID, and the interface
        /// does not relate the two values.
        /// </summary>
        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);


        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetValues();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }
    
    /// <summary>
    /// Permission data pairs four GUID and name strings with a block of per-area security levels,
    /// each stored as a double through a matching setter and getter.
    /// </summary>
    [ComVisible(true), Guid("7E64E93B-84B7-4E16-BC90-DFDD784EE5D5"), 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_PermissionData : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]
            IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        void SetAutoName([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetContactGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        /// <summary>
        /// Security levels cross as doubles with no rounding or range check at this boundary, so
        /// 2.5 is stored as 2.5 and negative values pass through. Any integer meaning is left to
        /// the implementation.
        /// </summary>
        void SetSecurityLevel_ActionCheckItems(double argValue);
        void SetSecurityLevel_BomItems(double argValue);
        void SetSecurityLevel_Categories(double argValue);
        void SetSecurityLevel_CategoryParameters(double argValue);
        void SetSecurityLevel_DItemDocuments(double argValue);
        void SetSecurityLevel_DItemRevisions(double argValue);
        void SetSecurityLevel_DItems(double argValue);
        void SetSecurityLevel_DocumentEditRecords(double argValue);
        void SetSecurityLevel_DocumentFolders(double argValue);
        void SetSecurityLevel_DocumentRevisions(double argValue);
        void SetSecurityLevel_Documents(double argValue);
        void SetSecurityLevel_InventoryItems(double argValue);
        void SetSecurityLevel_ParameterKinds(double argValue);
        void SetSecurityLevel_Permissions(double argValue);
        void SetSecurityLevel_PhaseChangeCheckItems(double argValue);
        void SetSecurityLevel_PhaseChanges(double argValue);
        void SetSecurityLevel_PurchaseOrderItems(double argValue);
        void SetSecurityLevel_PurchaseOrders(double argValue);
        void SetSecurityLevel_QuoteItems(double argValue);
        void SetSecurityLevel_Quotes(double argValue);
        void SetSecurityLevel_SourceItems(double argValue);
        void SetSecurityLevel_SourceRelationships(double argValue);
        void SetSecurityLevel_SupplierItemDocuments(double argValue);
        void SetSecurityLevel_SupplierItems(double argValue);
        /// <summary>
        /// The workspace setter is the last setter, so the getter block begins in the slot right
        /// after it.
        /// </summary>
        void SetSecurityLevel_Workspace(double argValue);


        /// <summary>
        /// The string getters come first, then the security-level getters, in the same order as the
        /// setters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAutoName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContactGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();

        /// <summary>
        /// Each security-level getter has the same suffix as its setter; renaming one side leaves
        /// its slot in place but breaks the source of every managed caller that uses it.
        /// </summary>
        double GetSecurityLevel_ActionCheckItems();

        double GetSecurityLevel_BomItems();

        double GetSecurityLevel_Categories();

        double GetSecurityLevel_CategoryParameters();

        double GetSecurityLevel_DItemDocuments();

        double GetSecurityLevel_DItemRevisions();

        double GetSecurityLevel_DItems();

        double GetSecurityLevel_DocumentEditRecords();

        double GetSecurityLevel_DocumentFolders();

        double GetSecurityLevel_DocumentRevisions();

        double GetSecurityLevel_Documents();

        double GetSecurityLevel_InventoryItems();

        double GetSecurityLevel_ParameterKinds();

        double GetSecurityLevel_Permissions();

        double GetSecurityLevel_PhaseChangeCheckItems();

        double GetSecurityLevel_PhaseChanges();

        double GetSecurityLevel_PurchaseOrderItems();

        double GetSecurityLevel_PurchaseOrders();

        double GetSecurityLevel_QuoteItems();

        double GetSecurityLevel_Quotes();

        double GetSecurityLevel_SourceItems();

        double GetSecurityLevel_SourceRelationships();

        double GetSecurityLevel_SupplierItemDocuments();

        double GetSecurityLevel_SupplierItems();

        /// <summary>
        /// This is the last slot of the interface, so new permission areas can be added below it
        /// without moving existing slots, though that still requires a new IID.
        /// </summary>
        double GetSecurityLevel_Workspace();
    }
    
    /// <summary>
    /// The phase-change interface carries only string references besides the shared block: a stage
    /// name, several GUIDs for the actors and items involved, and two revision GUIDs.
    /// </summary>
    [ComVisible(true), Guid("9AEADF5C-8499-44B1-908B-224E9481675E"), 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_PhaseChange : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]
            IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// A stage name is stored as text here, not as a stage GUID, so renaming a stage elsewhere
        /// does not update this value through this interface.
        /// </summary>
        void SetStageName([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetChangedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetActionGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetDItemGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        /// <summary>
        /// The after and before revision GUIDs are independent BSTRs; the interface does not check
        /// that they differ or that either is set.
        /// </summary>
        void SetRevisionAfterGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetRevisionBeforeGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);


        /// <summary>
        /// The getters mirror the setters in the same order, each returning a BSTR that the caller
        /// must free.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStageName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetChangedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetActionGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevisionAfterGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevisionBeforeGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }


    /// <summary>
    /// The check-item interface links a check-item name with an action check-item GUID and a
    /// phase-change GUID. The interface does not resolve or validate any of these strings.
    /// </summary>
    [ComVisible(true), Guid("F32EFA51-5B28-4DFF-AD8D-725654CA4E12"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_PhaseChangeCheckItem : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]
            IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// The check-item-specific setters start here, after the shared twelve-member block.
        /// </summary>
        void SetCheckItemName([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetActionCheckItemGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetPhaseChangeGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);


        /// <summary>
        /// The getters follow in the same order as the setters, so slot positions line up as pairs
        /// offset by the size of the setter block.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCheckItemName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetActionCheckItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPhaseChangeGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }


    /// <summary>
    /// The purchase-order interface has the same shape as the permission data's leading strings: an
    /// auto-name, one related GUID, an owner GUID and a workspace GUID.
    /// </summary>
    [ComVisible(true), Guid("E479FAE7-E73B-4A1B-94C5-00C6657EA6BF"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_PurchaseOrder : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]
            IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// The auto-name is accepted as any BSTR; nothing in the signature generates or enforces
        /// its format.
        /// </summary>
        void SetAutoName([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetVendorGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);


        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAutoName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVendorGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }


    /// <summary>
    /// The purchase-order item interface is the only one here with an integer field; every other
    /// field is a string, double or bool.
    /// </summary>
    [ComVisible(true), Guid("2FE20917-8991-4896-87B5-A427999A1C14"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_PurchaseOrderItem : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]
            IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// The parent order and the item are referenced by GUID strings, not by interface pointers,
        /// so the caller handles lookup and lifetime.
        /// </summary>
        void SetPurchaseOrderGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetQItemGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        /// <summary>
        /// The quantity is a 32-bit signed integer ranging from -2,147,483,648 to 2,147,483,647.
        /// The interface does not reject zero or negative values.
        /// </summary>
        void SetQuantity(int argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);
        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)]
            string argValue);


        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPurchaseOrderGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetQItemGUID();

        /// <summary>
        /// The quantity is returned as the same 4-byte signed integer, so values set from native
        /// code read back unchanged in managed callers.
        /// </summary>
        int GetQuantity();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        /// <summary>
        /// This is the final slot of the last interface; any new purchase-order item member must be
        /// appended after it to keep existing slots stable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }
}
