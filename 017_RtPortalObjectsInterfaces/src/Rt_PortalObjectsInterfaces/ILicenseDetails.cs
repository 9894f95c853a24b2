/*
 * Declares a COM-visible, IUnknown-based interface for a result object. It carries a success flag,
 * a message and a license object, along with the copying and identity members that portal objects
 * share.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [Guid("DD2714F1-09E4-4D4E-B744-CAAF4565A285")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILicenseDetails : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        /// <summary>
        /// The license is passed in both directions as a COM interface pointer to a separate
        /// object, not as individual fields.
        /// </summary>
        void SetLicense([MarshalAs(UnmanagedType.Interface)] ILIC_License argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_License GetLicense();
    }
}
