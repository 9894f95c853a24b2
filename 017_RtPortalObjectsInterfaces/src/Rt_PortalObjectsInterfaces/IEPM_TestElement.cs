/*
 * Exposes one test element to COM. It carries an instance name, GUID links to a test stage and to
 * a test, a description, an index, a kind, a numeric test identifier, a script file and its
 * parameters, and download settings split into board, hard and soft variants. The shared
 * portal-object members come first, then all setters, then all getters, so every accessor's vtable
 * slot depends on this declaration order.
 */
namespace Rt_PortalObjectsInterfaces
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F24B9A80-DBE4-42E4-AB9D-0141879275B4")]
    public interface IEPM_TestElement : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// These new redeclarations place the inherited members in this vtable ahead of the
        /// element's own members, matching the other record interfaces slot for slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        new System.IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

        new void SetLastModifiedDate(double argValue);

        new void SetLastRefreshed(double argValue);

        new void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        new double GetLastModifiedDate();

        new double GetLastRefreshed();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetOwnerGUID();

        void SetInstanceName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetTestStageGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetTestGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The index is carried as text while the test identifier is an int. A caller sorting
        /// elements by GetIndex must parse the value first, because as strings "10" orders before
        /// "2".
        /// </summary>
        void SetIndex([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The download settings do not form a full grid. Device and filename exist for board, hard
        /// and soft; address exists only for board and soft; location exists only for board.
        /// </summary>
        void SetDownloadDevice_Board([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDownloadDevice_Hard([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDownloadDevice_Soft([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDownloadFilename_Board([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDownloadFilename_Hard([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDownloadFilename_Soft([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDownloadAddress_Board([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDownloadAddress_Soft([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDownloadLocation_Board([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// I1 marshals the bool as a single byte instead of the default four-byte Win32 BOOL, so
        /// the native side must use a one-byte boolean type.
        /// </summary>
        void SetDownloadFlashWrite([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetDownloadReset([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The enum travels as its underlying integer value, so the native enumeration must keep
        /// the same numbering.
        /// </summary>
        void SetKind(TTestElementKind argValue);

        void SetTestIdentifier(int argValue);

        void SetScriptFileName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetScriptParameters([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstanceName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestStageGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIndex();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDownloadDevice_Board();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDownloadDevice_Hard();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDownloadDevice_Soft();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDownloadFilename_Board();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDownloadFilename_Hard();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDownloadFilename_Soft();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDownloadAddress_Board();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDownloadAddress_Soft();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDownloadLocation_Board();

        /// <summary>
        /// The getters use the same one-byte bool marshaling as their setters, so both directions
        /// agree on the size.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetDownloadFlashWrite();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetDownloadReset();

        TTestElementKind GetKind();

        int GetTestIdentifier();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetScriptFileName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetScriptParameters();
    }
}
