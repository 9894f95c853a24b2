/*
 * Declares a COM result object that pairs a board unique ID string with a license. Like other
 * IPRT_Result types, it also exposes a message and a one-byte success flag.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Interface to LIC_LicenseLinkedToBoard
    /// </summary>
    [ComVisibleAttribute(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    GuidAttribute("247A7192-B527-4969-B2C6-D2EDFAD6BEF6")]

    public interface ILIC_LicenseLinkedToBoard : IPRT_Result, IPortalObject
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

        void SetBoardUniqueID([MarshalAs(UnmanagedType.BStr)]string argValue);
        string GetBoardUniqueID();
        /// <summary>
        /// The license has only a getter, so through this interface the linked ILIC_License can be
        /// read but not replaced. It comes back as a COM interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_License GetLicense();
    }  // ILIC_LicenseLinkedToBoard
}  //Rt_PortalObjectsInterfaces
