/*
 * Declares a COM-visible interface through which native or managed callers act on one node of a
 * tree list. It lets callers add and expand children, reach the owning tree, read and write
 * per-column strings, attach an opaque pointer and a workspace object, and get or set image and
 * selection state.
 */
using System;
using System.Runtime.InteropServices;
using RT_Workspace;

namespace Rt_TreeListAdapter
{
    /// <summary>
    /// Because the interface derives only from IUnknown, clients bind by vtable slot, so reordering
    /// or inserting members breaks existing callers.
    /// </summary>
    [ComVisible(true), Guid("6EA4A4E7-9C63-43BC-BDFD-2E3EA1882206"),
      InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITreeNode
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        ITreeNode AddChild();

        /// <summary>
        /// I1 marshals the flag as a single byte rather than the default four-byte Win32 BOOL.
        /// </summary>
        void Expand([MarshalAs(UnmanagedType.I1)] bool argRecurse);

        [return: MarshalAs(UnmanagedType.Interface)]
        ITree GetOwner();

        void MakeVisible();

        IntPtr CellRect(int argColumn);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetString(int argColumn);

        void SetString(int argColumn,
            [In, MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The pointer crosses the boundary unchanged; marshaling neither copies nor frees what it
        /// points to.
        /// </summary>
        IntPtr GetData();
        void SetData(IntPtr argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        IDMObject GetDMObject();

        void SetDMObject([In, MarshalAs(UnmanagedType.Interface)] IDMObject argValue);

        int GetImageIndex();

        void SetImageIndex(int argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSelected();

        void SetSelected([MarshalAs(UnmanagedType.I1)] bool argValue);

        int GetSelectedIndex();

        void SetSelectedIndex(int argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStringValue(int argColumn);

        void SetStringValue(int argColumn,
            [In, MarshalAs(UnmanagedType.BStr)] string argValue);
    }
}
