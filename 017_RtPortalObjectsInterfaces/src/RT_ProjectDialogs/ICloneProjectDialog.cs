/*
 * Declares a COM dialog that clones an existing managed project, taking the source project and its
 * parameters and returning the new project's settings.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ProjectDialogs {
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D8EA1B95-6442-4A41-BCEB-89F6489DAE0D")]
    public interface ICloneProjectDialog {
        /// <summary>
        /// Source project, its parameters and an elapsed-time count go in; the design vault, name,
        /// description, working-copy directory, repository path, server folder and new parameter
        /// list come back as out values, with long marshalled as a 64-bit integer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Run([In][MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDMS_ManagedProject argSourceProject, [In][MarshalAs(UnmanagedType.Interface)] RT_CommonInterfaces.IInterfaces argSourceProjectParameters, [In] long argOpenElapsedTime, [MarshalAs(UnmanagedType.Interface)] out RT_VcsInterfaces.IVcsDesignVault argVcsDesignVault, [MarshalAs(UnmanagedType.BStr)] out string argProjectName, [MarshalAs(UnmanagedType.BStr)] out string argProjectDescription, [MarshalAs(UnmanagedType.BStr)] out string argWorkingCopyDir, [MarshalAs(UnmanagedType.BStr)] out string argRepositoryPath, [MarshalAs(UnmanagedType.BStr)] out string argServerFolder, [MarshalAs(UnmanagedType.Interface)] out RT_CommonInterfaces.IInterfaces argProjectParameters);
    }
}
