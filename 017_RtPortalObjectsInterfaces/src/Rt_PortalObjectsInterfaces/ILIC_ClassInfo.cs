/*
 * Defines the COM interface for a result object that gathers thirteen license-related lists:
 * usages, kinds, geographic scopes, permission sets and families, activations, dispatch
 * certificates, lease certificates, rights snapshots, licenses, distributor transfers, group
 * assignments and timezone restrictions. Each list has a count, a get-by-index, a clear, an add
 * and a delete-by-index method. The methods are grouped by operation, and each group lists the
 * thirteen lists in the same order. With a message and a success flag in front, the interface
 * declares 73 methods.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// The Guid is the IID. Any reordering, insertion or removal below shifts the vtable slots that
    /// native callers built against this IID rely on.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("370A7C71-2702-47F3-AAAF-D04EB3CBBA2F")]
    public interface ILIC_ClassInfo : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        new IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();

        /// <summary>
        /// The eight leading methods take slots 3 to 10, so the counts run from 11 to 23, the
        /// getters 24 to 36, the clears 37 to 49, the adds 50 to 62 and the deletes 63 to 75. The
        /// method for list k in each group sits at that group's first slot plus k minus 1.
        /// </summary>
        int GetLicenseUsagesCount();

        int GetLicenseKindsCount();

        int GetLicenseGeographicScopesCount();

        int GetPermissionSetsCount();

        int GetPermissionSetFamiliesCount();

        int GetLicenseActivationsCount();

        int GetLicenseDispatchCertificatesCount();

        int GetLicenseLeaseCertificatesCount();

        int GetLicenseRightsSnapshotsCount();

        /// <summary>
        /// GetLicensesCount belongs to list 10, so it sits at slot 20 here but at slot 11 in
        /// ILIC_AvailableLicenseDetails. Members with the same name in different interfaces do not
        /// share a slot.
        /// </summary>
        int GetLicensesCount();

        int GetDistributorLicenseTransfersCount();

        int GetGroupLicenseAssignmentsCount();

        int GetLicenseTimezoneRestrictionsCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseUsage GetLicenseUsages(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseKind GetLicenseKinds(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseGeographicScope GetLicenseGeographicScopes(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_PermissionSet GetPermissionSets(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_PermissionSetFamily GetPermissionSetFamilies(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseActivation GetLicenseActivations(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseDispatchCertificate GetLicenseDispatchCertificates(int argIndex);

        /// <summary>
        /// Returns the same ILIC_LicenseLeaseCertificate type as GetLeaseCertificates on
        /// ILIC_AvailableLicenseExDetails, under a different name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseLeaseCertificate GetLicenseLeaseCertificates(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseRightsSnapshot GetLicenseRightsSnapshots(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_License GetLicenses(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_DistributorLicenseTransfer GetDistributorLicenseTransfers(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_GroupLicenseAssignment GetGroupLicenseAssignments(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseTimezoneRestriction GetLicenseTimezoneRestrictions(int argIndex);

        void ClearLicenseUsages();

        void ClearLicenseKinds();

        void ClearLicenseGeographicScopes();

        void ClearPermissionSets();

        void ClearPermissionSetFamilies();

        void ClearLicenseActivations();

        void ClearLicenseDispatchCertificates();

        void ClearLicenseLeaseCertificates();

        void ClearLicenseRightsSnapshots();

        void ClearLicenses();

        void ClearDistributorLicenseTransfers();

        void ClearGroupLicenseAssignments();

        void ClearLicenseTimezoneRestrictions();

        /// <summary>
        /// Every Add accepts any IPortalObject, so the signature does not enforce that the object
        /// matches the type returned by its list's getter.
        /// </summary>
        void AddLicenseUsages([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddLicenseKinds([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddLicenseGeographicScopes([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddPermissionSets([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddPermissionSetFamilies([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddLicenseActivations([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddLicenseDispatchCertificates([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddLicenseLeaseCertificates([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddLicenseRightsSnapshots([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddLicenses([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddDistributorLicenseTransfers([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddGroupLicenseAssignments([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddLicenseTimezoneRestrictions([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void DeleteLicenseUsages(int argIndex);

        void DeleteLicenseKinds(int argIndex);

        void DeleteLicenseGeographicScopes(int argIndex);

        void DeletePermissionSets(int argIndex);

        void DeletePermissionSetFamilies(int argIndex);

        void DeleteLicenseActivations(int argIndex);

        void DeleteLicenseDispatchCertificates(int argIndex);

        void DeleteLicenseLeaseCertificates(int argIndex);

        void DeleteLicenseRightsSnapshots(int argIndex);

        void DeleteLicenses(int argIndex);

        void DeleteDistributorLicenseTransfers(int argIndex);

        void DeleteGroupLicenseAssignments(int argIndex);

        /// <summary>
        /// A fourteenth list would need its five methods appended after this one. Placing them
        /// inside their operation groups would move every method that follows.
        /// </summary>
        void DeleteLicenseTimezoneRestrictions(int argIndex);
    }
}
