/*
 * Declares the IUnknown-based COM contract for a revision record. After the shared replication,
 * class name, GUID and timestamp block, it sets and gets an item id, a revision id, GUID links to
 * a DItem, category, phase and owners, three free-text fields and a created date. Each member is a
 * flat setter or getter with a by-value argument or return, so the interface itself keeps no
 * state; the object behind the pointer does. Slots run from Replicate at 3 to
 * GetOwnerWorkspaceGUID at 36.
 */
namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// QueryInterface matches this IID. Changing the member list while keeping the Guid, or the
    /// Guid while keeping the list, leaves native and managed sides disagreeing about the same
    /// interface.
    /// </summary>
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("C556C974-D9FB-4DF3-9FD9-2A1A55B138F7")]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    public interface IULB_DItemRevision : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// The result is typed as IPortalObject, so casting it back to IULB_DItemRevision performs
        /// a QueryInterface for this IID. The cast fails with InvalidCastException if the copy does
        /// not implement it.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPortalObject argSerializable);
        global::System.IntPtr ObjectAddress();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnerGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// Setters in this run take slots 15 through 25, and getters take 26 through 36.
        /// </summary>
        void SetFullItemId([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetRevisionId([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetDItemGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetCategoryGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetPhaseGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetComment([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetDescription([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Parameters crosses as one BSTR, so any inner structure is encoded by the caller and
        /// opaque to this contract.
        /// </summary>
        void SetParameters([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnedByGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetCreatedDate(double argValue);
        void SetOwnerWorkspaceGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Each string getter returns a BSTR that the marshaler copies into a managed string and
        /// then frees, so the callee must hand over a fresh allocation on every call.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFullItemId();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetRevisionId();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDItemGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCategoryGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPhaseGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetComment();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDescription();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetParameters();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnedByGUID();
        /// <summary>
        /// GetCreatedDate is slot 35, mirroring SetCreatedDate at 24 in the setter run; moving
        /// either line shifts every slot after it.
        /// </summary>
        double GetCreatedDate();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }
}
