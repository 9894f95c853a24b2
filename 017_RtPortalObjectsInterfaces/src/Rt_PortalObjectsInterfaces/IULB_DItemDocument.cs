/*
 * Declares an IUnknown-based COM contract whose methods set and get an auto name, two revision
 * GUIDs, two owner GUIDs and two double timestamps, alongside replication, class name and address
 * queries. Native and managed code bind to it by the IID in the Guid attribute and call each
 * method by its vtable slot, so declaration order is part of the contract. Strings cross as BSTRs
 * and IPortalObject arguments as interface pointers. The interop marshaler performs every
 * conversion, and no behaviour lives here.
 */
namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// With InterfaceIsIUnknown the vtable holds QueryInterface, AddRef and Release in slots 0 to
    /// 2, then only the members declared in this body, in source order. Inherited interfaces add no
    /// slots, so Replicate sits in slot 3 and GetOwnerWorkspaceGUID in slot 24; inserting or
    /// reordering a line shifts every later slot.
    /// </summary>
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("F3FDDA5F-D7C9-49DA-9525-0D9D658EFD6C")]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    public interface IULB_DItemDocument : IPRT_Object, IPortalObject
    {
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPortalObject argSerializable);
        /// <summary>
        /// Returned unmarshalled and pointer-sized: 4 bytes in a 32-bit process and 8 in a 64-bit
        /// one, so narrowing it to int can lose the high half.
        /// </summary>
        global::System.IntPtr ObjectAddress();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        /// <summary>
        /// A C# null is sent as a null BSTR and an empty string as a zero-length one.
        /// </summary>
        void SetGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnerGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerGUID();
        void SetAutoName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetDItemRevisionGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetDocumentRevisionGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnedByGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnerWorkspaceGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetAutoName();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDItemRevisionGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDocumentRevisionGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnedByGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }
}
