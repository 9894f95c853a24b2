/*
 * Declares a COM result object that carries a list of lease certificates. It takes its message
 * string and success flag from IPRT_Result, and its own members, after the restated shared ones,
 * manage the list.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Interface to LIC_LicenseLeaseCertificateDetails
    /// </summary>
    [ComVisibleAttribute(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    GuidAttribute("751BE978-2486-4334-B504-3751BC239C8A")]

    public interface ILIC_LicenseLeaseCertificateDetails : IPRT_Result, IPortalObject
    {
        new IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
        IntPtr ObjectAddress();
        new string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)]bool argValue);
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();

        /// <summary>
        /// GetLeaseCertificatesCount gives the number of entries that the int index of
        /// GetLeaseCertificates and DeleteLeaseCertificates ranges over. AddLeaseCertificates
        /// accepts any IPortalObject, while the getter returns the typed
        /// ILIC_LicenseLeaseCertificate.
        /// </summary>
        int GetLeaseCertificatesCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_LicenseLeaseCertificate GetLeaseCertificates(int argIndex);
        void ClearLeaseCertificates();
        void AddLeaseCertificates([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void DeleteLeaseCertificates(Int32 argIndex);
    }  // ILIC_LicenseLeaseCertificateDetails
}  //Rt_PortalObjectsInterfaces
