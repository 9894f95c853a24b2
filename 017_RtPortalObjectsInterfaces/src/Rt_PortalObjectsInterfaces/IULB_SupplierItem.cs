/*
 * Declares the IUnknown-based COM interface for a supplier item record. Most of its fields are
 * strings passed as BSTRs: a supplier part ID and part number, the MItemID, a description, a
 * supplier reference, procurement and item kinds, and a URL. It also carries a units-per-item
 * integer and a ROHS flag, plus the copy, replicate, identity and timestamp calls shared with the
 * other portal objects. Since native clients bind by vtable slot, new members can only be appended
 * safely after rebuilding those clients, and existing ones must not be reordered.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
        /// <summary>
        /// Interface ID for QueryInterface; clients built against it fail if it changes.
        /// </summary>
        [ComVisible(true),Guid("1708C57F-8777-424D-AA98-02833BD1C8B1")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IULB_SupplierItem : IPRT_Object, IPortalObject
        {
            #region Declaration

            /// <summary>
            /// The result comes back as a COM interface pointer to a new portal object, and the
            /// interop layer handles its reference counting.
            /// </summary>
            [return: MarshalAs(UnmanagedType.Interface)]
            IPortalObject Replicate();

            /// <summary>
            /// The target is passed as a COM interface pointer typed as the general portal object
            /// interface, so any implementer of that interface can be passed in.
            /// </summary>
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
            void SetSupplierPartID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetSupplierPartNo([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetMItemID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetSupplierGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            /// <summary>
            /// Procurement and item kinds are plain strings, not enums, so no set of allowed values
            /// is enforced at this boundary.
            /// </summary>
            void SetProcurementKind([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetItemKind([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetItemURL([MarshalAs(UnmanagedType.BStr)] string argValue);
            /// <summary>
            /// Units per item is a signed 32-bit int; the signature allows zero and negative
            /// values.
            /// </summary>
            void SetUnitsPerItem(int argValue);
            /// <summary>
            /// Marshalled as a one-byte boolean (I1) rather than the default four-byte BOOL.
            /// </summary>
            void SetROHS([MarshalAs(UnmanagedType.I1)] bool argValue);
            void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetSupplierPartID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetSupplierPartNo();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetMItemID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetDescription();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetSupplierGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetProcurementKind();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetItemKind();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetItemURL();
            int GetUnitsPerItem();

            [return: MarshalAs(UnmanagedType.I1)]
            bool GetROHS();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnedByGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnerWorkspaceGUID();
            #endregion
    }
}
