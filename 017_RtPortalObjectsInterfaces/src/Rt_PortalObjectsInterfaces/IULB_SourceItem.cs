/*
 * Gives COM callers access to a source item record through an IUnknown-based interface of setter
 * and getter pairs. The record holds an auto name and references to a child, a parent and a
 * top-level document revision, alongside the owner and workspace references and timestamps shared
 * with the other portal objects. Each string crosses the boundary as a BSTR, and the vtable order
 * of the declarations must be kept.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
        /// <summary>
        /// Interface ID used by QueryInterface; it must stay fixed for already-built clients.
        /// </summary>
        [ComVisible(true),Guid("2ED58EE9-99CC-476C-A8BC-2E6E414665A1")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IULB_SourceItem : IPRT_Object, IPortalObject
        {
            #region Declaration

            [return: MarshalAs(UnmanagedType.Interface)]
            IPortalObject Replicate();

            void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

            IntPtr ObjectAddress();

            /// <summary>
            /// Each returned BSTR is converted by the interop layer into a managed string on the
            /// managed side, and the native copy is freed after conversion.
            /// </summary>
            [return: MarshalAs(UnmanagedType.BStr)]
            string GetClassName();
            /// <summary>
            /// Dates are passed as doubles with no date type in the signature, so setter and getter
            /// callers must agree on the same encoding.
            /// </summary>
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
            void SetChildDocumentRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetParentDocumentRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetTopLevelDocumentRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetAutoName();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetChildDocumentRevisionGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetParentDocumentRevisionGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetTopLevelDocumentRevisionGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnedByGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnerWorkspaceGUID();
            #endregion
    }
}
