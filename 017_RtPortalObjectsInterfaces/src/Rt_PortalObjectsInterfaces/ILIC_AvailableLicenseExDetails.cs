/*
 * Defines a COM interface that extends ILIC_AvailableLicenseDetails with lists of lease
 * certificates and group license assignment usages. It has its own IID, so callers query for it
 * separately. Its vtable repeats all 24 methods of the base, in the base's order, before appending
 * ten new ones, which keeps the two layouts identical up to AddLicenseDetails.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2D6A7AF3-FFDD-4641-9A0A-E8291C159B3C")]
    public interface ILIC_AvailableLicenseExDetails : ILIC_AvailableLicenseDetails, IPRT_Result, IPortalObject
    {
        /// <summary>
        /// Every base member is declared again here, with or without new, because the COM vtable
        /// holds only what this interface itself declares. Slots 3 to 26 match the base exactly.
        /// </summary>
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

        new int GetLicensesCount();

        new int GetGroupLicenseAssignmentsCount();

        new int GetGroupsCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ILIC_License GetLicenses(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        new ILIC_GroupLicenseAssignment GetGroupLicenseAssignments(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPRT_ContactGroup GetGroups(int argIndex);

        new void ClearLicenses();

        new void ClearGroupLicenseAssignments();

        new void ClearGroups();

        new void AddLicenses([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        new void AddGroupLicenseAssignments([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        new void AddGroups([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        new void DeleteLicenses(int argIndex);

        new void DeleteGroupLicenseAssignments(int argIndex);

        new void DeleteGroups(int argIndex);

        new void AddLicenseDetails([MarshalAs(UnmanagedType.Interface)] ILIC_AvailableLicenseDetails argvailableLicenseDetails);

        /// <summary>
        /// The first added method lands at slot 27. New members must go after
        /// DeleteGetGroupLicenseAssignmentUsages so that earlier slots stay where they are.
        /// </summary>
        int GetLeaseCertificatesCount();

        int GetGroupLicenseAssignmentUsagesCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseLeaseCertificate GetLeaseCertificates(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_GroupLicenseAssignmentUsage GetGroupLicenseAssignmentUsages(int argIndex);

        void ClearLeaseCertificates();

        void ClearGroupLicenseAssignmentUsages();

        /// <summary>
        /// Both Add methods accept any IPortalObject, not the ILIC_LicenseLeaseCertificate or
        /// ILIC_GroupLicenseAssignmentUsage types that the matching getters return.
        /// </summary>
        void AddLeaseCertificates([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddGroupLicenseAssignmentUsages([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void DeleteLeaseCertificates(int argIndex);

        void DeleteGetGroupLicenseAssignmentUsages(int argIndex);
    }
}
