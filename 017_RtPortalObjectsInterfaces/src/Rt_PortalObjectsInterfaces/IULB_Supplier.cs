/*
 * Exposes a supplier record to COM callers through an IUnknown-based interface. Besides the shared
 * identity, timestamp, copy and class-name calls, it sets and gets a supplier name, a URL, an
 * owning reference and a public flag. Clients use vtable positions, so declaration order is part
 * of the contract.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
        /// <summary>
        /// The GUID identifies this interface to COM; keep it unchanged.
        /// </summary>
        [ComVisible(true),Guid("C6B44F63-6478-4233-B834-6C10B6109757")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IULB_Supplier : IPRT_Object, IPortalObject
        {
            #region Declaration

            [return: MarshalAs(UnmanagedType.Interface)]
            IPortalObject Replicate();

            void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

            IntPtr ObjectAddress();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetClassName();
            void SetLastModifiedDate(double argValue);
            void SetLastRefreshed(double argValue);
            void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            double GetLastModifiedDate();
            double GetLastRefreshed();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnerGUID();
            void SetSupplierName([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetSupplierURL([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            /// <summary>
            /// The public flag is marshalled as a single byte (I1), so both sides must read it as
            /// one byte, not as a four-byte BOOL.
            /// </summary>
            void SetIsPublic([MarshalAs(UnmanagedType.I1)] bool argValue);

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetSupplierName();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetSupplierURL();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnedByGUID();

            [return: MarshalAs(UnmanagedType.I1)]
            bool GetIsPublic();
            #endregion
    }
}
