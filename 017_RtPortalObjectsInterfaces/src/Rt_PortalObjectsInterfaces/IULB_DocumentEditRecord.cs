/*
 * Declares an IUnknown-based COM contract for an edit record. After the shared block in slots 3 to
 * 14, it has set and get pairs for an auto name, owner GUIDs, a working-revision GUID, an active
 * flag and two double times. Its boolean crosses as a single byte, which native implementers must
 * match exactly.
 */
namespace Rt_PortalObjectsInterfaces
{
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("1DC249BE-3019-49F4-90BA-BD53280A9044")]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    public interface IULB_DocumentEditRecord : IPRT_Object, IPortalObject
    {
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
        void SetAutoName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnedByGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetDocumentWorkingRevisionGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// UnmanagedType.I1 sends true as 1 and false as 0 in one byte, instead of the default
        /// two-byte VARIANT_BOOL used for COM interfaces. A native signature taking a wider type
        /// would not match this slot, 18.
        /// </summary>
        void SetActive([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The updated and retrieved times are separate raw doubles in slots 19 and 20; the
        /// contract links neither to the other nor to LastModified.
        /// </summary>
        void SetTimeUpdated(double argValue);
        void SetTimeRetrieved(double argValue);
        void SetOwnerWorkspaceGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetAutoName();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnedByGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDocumentWorkingRevisionGUID();
        /// <summary>
        /// On return any nonzero byte becomes true, so a native 1 and a native 255 both read as
        /// true.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetActive();
        /// <summary>
        /// GetTimeUpdated and GetTimeRetrieved, slots 26 and 27, share one signature. Swapping
        /// these lines would still compile but would silently cross the two values for binary
        /// callers.
        /// </summary>
        double GetTimeUpdated();
        double GetTimeRetrieved();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }
}
