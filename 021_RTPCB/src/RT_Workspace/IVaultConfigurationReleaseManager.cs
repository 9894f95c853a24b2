/*
 * Declares an IUnknown-based COM interface that extends IConfigurationReleaseManager. Only the
 * members declared here form its vtable, in this order. It works with IProject and
 * IVaultConfiguration objects, and many of its steps appear as an action method beside a one-byte
 * boolean query.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    [Guid("44B86AD1-3DE8-48E7-9018-A6D320E97637")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IVaultConfigurationReleaseManager : RT_Workspace.IConfigurationReleaseManager
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IVaultConfiguration DM_CurrentConfiguration();

        /// <summary>
        /// The two DM_Reload overloads occupy separate vtable slots in declaration order. C#
        /// chooses between them by the second argument: a configuration object or a configuration
        /// name string.
        /// </summary>
        void DM_Reload([In][MarshalAs(UnmanagedType.Interface)] IProject argProject, [In][MarshalAs(UnmanagedType.Interface)] IVaultConfiguration argConfiguration);

        void DM_Reload([In][MarshalAs(UnmanagedType.Interface)] IProject argProject, [In][MarshalAs(UnmanagedType.BStr)] string argConfigurationName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IProject DM_CurrentProject();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_CanRelease([MarshalAs(UnmanagedType.I1)] bool argFindDependencies);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_VaultIsReleasing();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_VCSHasReleased();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_VaultHasReleased();

        void DM_VaultCommitRelease();

        void DM_VCSCommitSnapshot();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_VCSCommitSuccess();

        /// <summary>
        /// The bool argument is marshaled as one byte, like the bool results, so the native side
        /// receives 0 or 1.
        /// </summary>
        void DM_VCSCheckOutSnapshot([MarshalAs(UnmanagedType.I1)] bool argIncludeAllDependancies);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_VCSCheckoutSucess();

        /// <summary>
        /// Both file-name collections are passed as interface pointers, and the result is a plain
        /// int.
        /// </summary>
        int DM_VCSProjectStatus([MarshalAs(UnmanagedType.Interface)] RT_VCSFileNames.IVcsFileNames argFilesToCommit, [MarshalAs(UnmanagedType.Interface)] RT_VCSFileNames.IVcsFileNames argFilesToUpdate);

        void DM_VCSShowDialog([MarshalAs(UnmanagedType.Interface)] RT_VCSFileNames.IVcsFileNames argFilesToCommit, [MarshalAs(UnmanagedType.Interface)] RT_VCSFileNames.IVcsFileNames argFilesToUpdate);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_VaultCommitSuccess();

        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IEDMS_Vault DM_VaultGetCurrent();

        void DM_WaitForDocumentsCommited();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GetInReleaseMode();

        void DM_SetInReleaseMode([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
