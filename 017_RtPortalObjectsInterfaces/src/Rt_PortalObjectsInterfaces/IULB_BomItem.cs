/*
 * Declares a COM-visible, IUnknown-based interface for one BOM line record. It begins with the
 * twelve shared object, date, GUID and owner members. It then has setters and getters for a
 * designator, a note, the GUIDs of a parent item and a child item, and the owning entity and
 * workspace.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Native code looks up the interface by this ID, not by its name, so the value must stay fixed
    /// once callers are built against it.
    /// </summary>
    [Guid("C7B866AC-AF3B-489C-A0C3-A8B8FE2A2228")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IULB_BomItem: IPRT_Object
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();

        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();

        /// <summary>
        /// Shared date slots are plain doubles passed unchanged, as in the other record interfaces.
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

        /// <summary>
        /// Record-specific members begin here, after the twelve shared slots. The setters come
        /// first, and the getters follow in the same field order.
        /// </summary>
        void SetDesignator([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetNote([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Parent and child links are plain BSTR GUID strings. Nothing at this layer checks that
        /// they name existing records or that parent and child differ.
        /// </summary>
        void SetChildItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetParentItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDesignator();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNote();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetChildItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();

    }
}
