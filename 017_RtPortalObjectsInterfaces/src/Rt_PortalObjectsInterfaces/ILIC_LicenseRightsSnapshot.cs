/*
 * Declares the IUnknown-based COM interface for a snapshot of a license's rights. The snapshot
 * keeps readable names for the license type, usage and permission set next to the GUIDs of the
 * license, kind, usage, permission set, owner account and contact. It also holds the contact's
 * first and last name, an activation code, Int32 user count and duration in days, Double start and
 * end dates, and a one-byte enabled flag. The shared members are restated first so that they fill
 * the leading vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Interface to LIC_LicenseRightsSnapshot
    /// </summary>
    [ComVisibleAttribute(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    GuidAttribute("B00E402F-88C6-4EB3-9842-E950307FCADB")]

    public interface ILIC_LicenseRightsSnapshot : IPRT_Object, IPortalObject
    {
        new IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
        IntPtr ObjectAddress();
        new string GetClassName();
        void SetLastModifiedDate(Double argValue);
        void SetLastRefreshed(Double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        Double GetLastModifiedDate();
        Double GetLastRefreshed();
        string GetGUID();
        string GetOwnerGUID();

        /// <summary>
        /// Several fields appear both as a name and as a GUID, for example PermissionSetName and
        /// PermissionSetGUID. Each is set through its own call.
        /// </summary>
        void SetRightsSnapshotId([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetActivationCode([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetContactFirstName([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetContactLastName([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetLicenseGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetLicenseTypeName([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetLicenseUsageName([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetPermissionSetName([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetOwnerAccountGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetContactGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetLicenseKindGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetLicenseUsageGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetPermissionSetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        /// <summary>
        /// UserCount and DurationDays are Int32 here, while the dispatch certificate uses Double
        /// for them. Each slot's parameter type must match the implementation exactly, or the call
        /// misreads its argument.
        /// </summary>
        void SetUserCount(Int32 argValue);
        void SetDurationDays(Int32 argValue);
        void SetStartDate(Double argValue);
        void SetEndDate(Double argValue);
        /// <summary>
        /// The enabled flag crosses as a single byte (UnmanagedType.I1), matching the return
        /// marshalling on GetLicenseEnabled.
        /// </summary>
        void SetLicenseEnabled([MarshalAs(UnmanagedType.I1)]bool argValue);
        string GetRightsSnapshotId();
        string GetActivationCode();
        string GetContactFirstName();
        string GetContactLastName();
        string GetLicenseGUID();
        string GetLicenseTypeName();
        string GetLicenseUsageName();
        string GetPermissionSetName();
        string GetOwnerAccountGUID();
        string GetContactGUID();
        string GetLicenseKindGUID();
        string GetLicenseUsageGUID();
        string GetPermissionSetGUID();
        Int32 GetUserCount();
        Int32 GetDurationDays();
        Double GetStartDate();
        Double GetEndDate();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetLicenseEnabled();
    }  // ILIC_LicenseRightsSnapshot
}  //Rt_PortalObjectsInterfaces
