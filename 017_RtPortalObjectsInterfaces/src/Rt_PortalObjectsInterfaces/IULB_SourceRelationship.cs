/*
 * Defines the COM-facing, IUnknown-based interface for a source relationship record. It links the
 * references held in the DItemRevision, MItem and VItem fields and carries an auto name and a
 * relationship status string, all behind Set and Get pairs. Beside these it carries the common
 * copy, replicate, identity and timestamp calls. Native callers bind by slot position, so members
 * keep their current order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
        /// <summary>
        /// Fixed interface ID; existing COM clients find the interface by this value.
        /// </summary>
        [ComVisible(true),Guid("9CC988F9-1930-4963-B6CC-DA09FF636F86")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IULB_SourceRelationship : IPRT_Object, IPortalObject
        {
            #region Declaration

            [return: MarshalAs(UnmanagedType.Interface)]
            IPortalObject Replicate();

            void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

            /// <summary>
            /// Returns a pointer-sized native value, 4 bytes in a 32-bit process and 8 bytes in a
            /// 64-bit one, so callers must not store it in a 32-bit integer.
            /// </summary>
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
            void SetDItemRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetMItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetVItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetAutoName([MarshalAs(UnmanagedType.BStr)] string argValue);
            /// <summary>
            /// The status is a free-form BSTR rather than an enum, so the interface itself places
            /// no limit on which values are accepted.
            /// </summary>
            void SetRelationshipStatus([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetDItemRevisionGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetMItemGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetVItemGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetAutoName();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetRelationshipStatus();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnedByGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnerWorkspaceGUID();
            #endregion
    }
}
