/*
 * Declares a COM dialog that lets the user pick a project and reports the selection back as
 * strings.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ProjectDialogs {
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6145F293-B62D-4C56-A7F6-51004645AC58")]
    public interface IChooseProjectDialog {
        /// <summary>
        /// Run takes the category to focus and returns the document path, VCS project file name,
        /// managed project GUID and document kind as BSTR out values; the bool crosses as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Run([In][MarshalAs(UnmanagedType.BStr)] string argFocusedCategory, [MarshalAs(UnmanagedType.BStr)] out string argDocumentPath, [MarshalAs(UnmanagedType.BStr)] out string argVCSProjectFileName, [MarshalAs(UnmanagedType.BStr)] out string argManagedProjectGUID, [MarshalAs(UnmanagedType.BStr)] out string argDocumentKind);
    }
}
