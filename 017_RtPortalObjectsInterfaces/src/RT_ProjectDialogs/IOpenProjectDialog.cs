/*
 * Declares a COM dialog for opening a project, returning everything the caller needs to locate and
 * load it, from document identity to version-control and source details.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ProjectDialogs {
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A9D4A4BC-BE9F-49E4-9A11-CBD4CBB79E39")]
    public interface IOpenProjectDialog {
        /// <summary>
        /// From a focused category in, Run fills document path, VCS project file, managed project,
        /// subject and server GUIDs, kind, repository path, working copy, design vault, parameters
        /// and the project source enum; the bool result is marshalled as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Run([In][MarshalAs(UnmanagedType.BStr)] string argFocusedCategory, [MarshalAs(UnmanagedType.BStr)] out string argDocumentPath, [MarshalAs(UnmanagedType.BStr)] out string argVCSProjectFileName, [MarshalAs(UnmanagedType.BStr)] out string argManagedProjectGUID, [MarshalAs(UnmanagedType.BStr)] out string argSubjectGUID, [MarshalAs(UnmanagedType.BStr)] out string argServerGUID, [MarshalAs(UnmanagedType.BStr)] out string argDocumentKind, [MarshalAs(UnmanagedType.BStr)] out string argProjectRepositoryPath, [MarshalAs(UnmanagedType.BStr)] out string argWorkingCopyDir, [MarshalAs(UnmanagedType.Interface)] out RT_VcsInterfaces.IVcsDesignVault argVcsDesignVault, [MarshalAs(UnmanagedType.Interface)] out RT_CommonInterfaces.IInterfaces argProjectParameters, out Rt_EDMS.TManagedProjectSource argProjectSource);
    }
}
