/*
 * Declares the IUnknown-based COM interface for a timezone restriction record. The record holds an
 * AutoName string and refers to a timezone and a license by GUID string. The shared object members
 * come first so that they keep their fixed vtable slots ahead of the three setter and getter
 * pairs.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Interface to LIC_LicenseTimezoneRestriction
    /// </summary>
    [ComVisibleAttribute(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    GuidAttribute("8E127EEA-5DAA-4942-B064-86F97EDF584C")]

    public interface ILIC_LicenseTimezoneRestriction : IPRT_Object, IPortalObject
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
        /// All three values are BSTR strings. The timezone and the license are referred to by GUID
        /// string rather than by interface pointer, so resolving them is left to the caller.
        /// </summary>
        void SetAutoName([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetTimezoneGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetLicenseGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        string GetAutoName();
        string GetTimezoneGUID();
        string GetLicenseGUID();
    }  // ILIC_LicenseTimezoneRestriction
}  //Rt_PortalObjectsInterfaces
