/*
 * Defines the COM interface for a record of a license moving between accounts. It starts with the
 * twelve methods shared with the other IPRT_Object-derived interfaces here, then adds Set and Get
 * pairs for the source and target account GUIDs, the license GUID and the transfer time.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3E867A24-58EC-4456-AF74-F8608D8FBA64")]
    public interface ILIC_DistributorLicenseTransfer : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        new IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

        void SetLastModifiedDate(Double argValue);

        void SetLastRefreshed(Double argValue);

        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        Double GetLastModifiedDate();

        Double GetLastRefreshed();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();

        /// <summary>
        /// Account and license GUIDs are BSTR text. A null string crosses as a null BSTR, so an
        /// absent value and an empty one can differ.
        /// </summary>
        void SetFromAccountGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetToAccountGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetLicenseGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The transfer time is a plain Double, like the LastModifiedDate and LastRefreshed values.
        /// </summary>
        void SetTransferredAt(Double argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFromAccountGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetToAccountGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseGUID();

        Double GetTransferredAt();
    }
}
