/*
 * Declares the IUnknown-based COM contract, identified by its interface GUID, through which
 * callers read and write the fields of a license dispatch certificate. The first twelve methods
 * restate the members shared with IPRT_Object and IPortalObject so that they fill the leading
 * slots of this interface's own vtable. Setter and getter pairs for the certificate fields follow
 * them. Strings cross as BSTRs, and every date, time and count crosses as a Double.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Interface to LIC_LicenseDispatchCertificate
    /// </summary>
    [ComVisibleAttribute(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    GuidAttribute("7B82C485-1D5A-4465-AC06-CE433D3F0F97")]

    public interface ILIC_LicenseDispatchCertificate : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// Because the interface derives from IUnknown only, declaration order is the vtable order
        /// that implementations and native callers rely on. Inserting, removing or reordering any
        /// method here shifts every later slot.
        /// </summary>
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

        void SetCertificateId([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDispatchContact([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDispatchEmail([MarshalAs(UnmanagedType.BStr)]string argValue);
        /// <summary>
        /// DispatchTime, DurationDays, EndDate, StartDate and UserCount are all Double here.
        /// ILIC_LicenseRightsSnapshot carries UserCount and DurationDays as Int32, so moving those
        /// values between the two interfaces needs a conversion.
        /// </summary>
        void SetDispatchTime(Double argValue);
        void SetDurationDays(Double argValue);
        void SetEndDate(Double argValue);
        void SetLicenseTypeGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetLicenseUsageGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetLicenseGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetOwnerAccountGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetPermissionSetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetSerialNumber([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetStartDate(Double argValue);
        void SetUserCount(Double argValue);
        string GetCertificateId();
        string GetDispatchContact();
        string GetDispatchEmail();
        Double GetDispatchTime();
        Double GetDurationDays();
        Double GetEndDate();
        string GetLicenseTypeGUID();
        string GetLicenseUsageGUID();
        string GetLicenseGUID();
        string GetOwnerAccountGUID();
        string GetPermissionSetGUID();
        string GetSerialNumber();
        Double GetStartDate();
        Double GetUserCount();
    }  // ILIC_LicenseDispatchCertificate
}  //Rt_PortalObjectsInterfaces
