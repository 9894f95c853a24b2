/*
 * Declares a COM-visible, IUnknown-based interface for one category record. After the twelve
 * shared members, it has string setters and getters for a name, a prefix, the owning entity, a
 * parent category GUID and two workspace GUIDs.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// This is the interface ID used by QueryInterface, so changing it hides the interface from
    /// compiled native callers.
    /// </summary>
    [Guid("AD96032E-CB68-4998-BF23-9E1E0BACDD31")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IULB_Category: IPRT_Object
    {
        /// <summary>
        /// The shared slots have the same order and signatures as in the other record interfaces
        /// here.
        /// </summary>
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

        void SetCategoryName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The parent link is only a GUID string. Nothing in this interface checks that it names an
        /// existing category or one other than this category.
        /// </summary>
        void SetParentCategoryGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetPrefix([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// WorkspaceGUID and OwnerWorkspaceGUID are separate slots that are set and read
        /// independently. Nothing here keeps the two equal.
        /// </summary>
        void SetWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCategoryName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentCategoryGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPrefix();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetWorkspaceGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();

    }
}
