/*
 * Declares the IUnknown-based COM interface for a license lease certificate. The certificate links
 * a parent license, permission set, contact, group assignment and session by GUID string, and
 * records a MAC address, software and version strings, and comments. Start, expiry and returned
 * times cross as Doubles, and the Borrowed and ForceReleased flags cross as one-byte booleans. The
 * members shared with IPRT_Object and IPortalObject are restated first so that they hold the
 * leading vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Interface to LIC_LicenseLeaseCertificate
    /// </summary>
    [ComVisibleAttribute(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    GuidAttribute("84444FF4-72B7-4C18-B285-DF83CE18112B")]

    public interface ILIC_LicenseLeaseCertificate : IPRT_Object, IPortalObject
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

        void SetLeaseCertificateID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetParentLicenseGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetLicensePermissionSetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetContactGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetGroupLicenseAssignmentGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetMACAddress([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetStartTime(Double argValue);
        void SetExpiryTime(Double argValue);
        void SetReturnedTime(Double argValue);
        /// <summary>
        /// UnmanagedType.I1 marshals the flag as a single byte rather than the two-byte
        /// VARIANT_BOOL that COM interop uses by default. The other side must therefore read and
        /// write one byte, with zero meaning false.
        /// </summary>
        void SetBorrowed([MarshalAs(UnmanagedType.I1)]bool argValue);
        void SetADVersion([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetActivatingSoftware([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetForceReleased([MarshalAs(UnmanagedType.I1)]bool argValue);
        void SetForceReleasedByGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetForceReleasedComment([MarshalAs(UnmanagedType.BStr)]string argValue);
        /// <summary>
        /// The UTC offset is carried as a BSTR string, not a number, even though the start, expiry
        /// and returned times beside it are Doubles.
        /// </summary>
        void SetTimezoneUTCOffset([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetComment([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetSessionGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        string GetLeaseCertificateID();
        string GetParentLicenseGUID();
        string GetLicensePermissionSetGUID();
        string GetContactGUID();
        string GetGroupLicenseAssignmentGUID();
        string GetMACAddress();
        Double GetStartTime();
        Double GetExpiryTime();
        Double GetReturnedTime();
        /// <summary>
        /// The return attribute applies the same one-byte marshalling to the result. It keeps the
        /// getter consistent with SetBorrowed, which also uses I1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetBorrowed();
        string GetADVersion();
        string GetActivatingSoftware();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetForceReleased();
        string GetForceReleasedByGUID();
        string GetForceReleasedComment();
        string GetTimezoneUTCOffset();
        string GetComment();
        string GetSessionGUID();
    }  // ILIC_LicenseLeaseCertificate
}  //Rt_PortalObjectsInterfaces
