/*
 * Declares a COM-visible interface through which callers read and write a quote record's fields
 * with paired Set and Get calls, and copy, replicate or name the object. The interface is
 * IUnknown-based, so the order of declarations below fixes the vtable slots that native callers
 * bind to. Reordering, inserting or removing a member would shift those slots and break every
 * client built against the current layout.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// The fixed GUID is the interface ID that QueryInterface looks up, so changing it stops
    /// existing clients from finding this interface.
    /// </summary>
    [ComVisible(true), Guid("867DE5FE-C1FC-4CAA-BDC0-C701AA677EA0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_Quote : IPRT_Object, IPortalObject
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
        void SetVendorGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetExpiryDate(double argValue);
        /// <summary>
        /// I1 marshals the flag as one byte, not as the four-byte Win32 BOOL used by default.
        /// </summary>
        void SetLive([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAutoName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVendorGUID();
        double GetExpiryDate();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetLive();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
        #endregion
    }
}
