/*
 * Declares an IUnknown-based COM contract for a document revision. After the shared block in slots
 * 3 to 14, it sets and gets a title, document GUID, revision id, filename, description, bookmark,
 * owner GUID, created date, folder GUID and owner workspace GUID. Setters occupy slots 15 to 24
 * and getters 25 to 34 in matching order, so each getter sits ten slots after its setter. Every
 * string crosses as a BSTR and the one date as a raw double.
 */
namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// ComVisible(true) exposes the interface to COM even when the assembly default hides types,
    /// and the Guid fixes the IID that a native QueryInterface must ask for.
    /// </summary>
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("98EB1619-62DC-4EC5-A0A2-5F07078B1375")]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    public interface IULB_DocumentRevision : IPRT_Object, IPortalObject
    {
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPortalObject Replicate();
        /// <summary>
        /// A null argSerializable reaches the native side as a null interface pointer.
        /// </summary>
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
        void SetTitle([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetDocumentGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetRevisionId([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// The filename is an opaque BSTR; nothing in the signature constrains its separators or
        /// length.
        /// </summary>
        void SetFilename([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetDescription([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// The bookmark is one BSTR, so any structure inside it is encoded by the caller and opaque
        /// here.
        /// </summary>
        void SetBookmark([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnedByGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// SetCreatedDate, slot 22, is the only setter from slot 15 to 24 with a double argument;
        /// every other setter in that range takes a BSTR.
        /// </summary>
        void SetCreatedDate(double argValue);
        void SetDocumentFolderGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetOwnerWorkspaceGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Each string getter returns a BSTR that the marshaler frees after copying, so the callee
        /// must not return a pointer it keeps.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTitle();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDocumentGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetRevisionId();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFilename();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDescription();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetBookmark();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnedByGUID();
        /// <summary>
        /// GetCreatedDate sits at slot 32, ten after its setter, which keeps the setter and getter
        /// runs aligned.
        /// </summary>
        double GetCreatedDate();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDocumentFolderGUID();
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }
}
