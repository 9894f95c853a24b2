/*
 * Exposes, through an IUnknown-based COM interface, the record that ties a supplier item to a
 * document revision. Setter and getter pairs cover the auto name, the supplier item reference, the
 * document revision reference and the owner and workspace references. The shared copy, replicate,
 * identity and timestamp members come first, and this slot order must be preserved for native
 * callers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
        /// <summary>
        /// Fixed COM interface ID for this record type.
        /// </summary>
        [ComVisible(true),Guid("A85DA08A-BF92-4401-8D1A-B03C3C0876B5")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IULB_SupplierItemDocument : IPRT_Object, IPortalObject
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
            void SetAutoName([MarshalAs(UnmanagedType.BStr)] string argValue);
            /// <summary>
            /// Both linked records are referenced by string values passed as BSTRs, not by
            /// interface pointers, so callers resolve them separately.
            /// </summary>
            void SetSupplierItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetDocumentRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetAutoName();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetSupplierItemGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetDocumentRevisionGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnedByGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnerWorkspaceGUID();
            #endregion
    }
}
