/*
 * Defines the COM interface for a result object holding three lists: licenses, group license
 * assignments and groups, plus a message and a success flag. Each list is reached through count,
 * get-by-index, clear, add and delete-by-index methods. The methods are grouped by operation
 * rather than by list, with the lists in the same order in every group.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5F450986-AB2C-4FEB-808B-6CF7A843FCED")]
    public interface ILIC_AvailableLicenseDetails : IPRT_Result, IPortalObject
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
        /// The eight leading methods take slots 3 to 10, so the three counts sit at slots 11 to 13
        /// and AddLicenseDetails, the last method, is at slot 26.
        /// </summary>
        int GetLicensesCount();

        int GetGroupLicenseAssignmentsCount();

        int GetGroupsCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_License GetLicenses(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_GroupLicenseAssignment GetGroupLicenseAssignments(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_ContactGroup GetGroups(int argIndex);

        void ClearLicenses();

        void ClearGroupLicenseAssignments();

        void ClearGroups();

        void AddLicenses([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddGroupLicenseAssignments([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddGroups([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void DeleteLicenses(int argIndex);

        void DeleteGroupLicenseAssignments(int argIndex);

        void DeleteGroups(int argIndex);

        /// <summary>
        /// Unlike the Add methods, this one takes a typed ILIC_AvailableLicenseDetails, so an
        /// ILIC_AvailableLicenseExDetails object also fits.
        /// </summary>
        void AddLicenseDetails([MarshalAs(UnmanagedType.Interface)] ILIC_AvailableLicenseDetails argvailableLicenseDetails);
    }
}
