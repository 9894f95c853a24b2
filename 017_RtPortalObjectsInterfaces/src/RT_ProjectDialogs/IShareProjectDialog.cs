/*
 * Declares a COM dialog for sharing a client-server project, either interactively or with a given
 * set of users.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ProjectDialogs {
    [Guid("82C31650-C7E6-4E3D-9FAC-FB960EFC15EA")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShareProjectDialog {
        [return: MarshalAs(UnmanagedType.I1)]
        bool Run([In][MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IDXPProject argProject);

        /// <summary>
        /// RunForUsers takes the same project as Run plus a string list of user emails to share
        /// with.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RunForUsers([In][MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IDXPProject argProject, [MarshalAs(UnmanagedType.Interface)][In] RT_CommonInterfaces.IStrings argUserEmailsToShare);
    }
}
