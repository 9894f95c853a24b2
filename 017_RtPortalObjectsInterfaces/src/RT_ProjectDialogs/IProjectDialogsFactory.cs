/*
 * Declares a COM factory that creates each project dialog interface on request, so callers get
 * dialogs through one object instead of creating them directly.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ProjectDialogs {
    [ComVisible(true)]
    [Guid("B36466FC-4307-4B3B-A40D-CB3AB6243883")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProjectDialogsFactory {
        /// <summary>
        /// Because the interface is IUnknown-based, each factory method occupies a fixed vtable
        /// slot in declaration order; add new methods at the end only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IOpenProjectDialog CreateOpenProjectDialog();

        [return: MarshalAs(UnmanagedType.Interface)]
        IChooseProjectDialog CreateChooseProjectDialog();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMakeAvailableOnServerProjectDialog CreateMakeAvailableOnServerProjectDialog();

        [return: MarshalAs(UnmanagedType.Interface)]
        ICreateProjectDialog CreateCreateProjectDialog();

        [return: MarshalAs(UnmanagedType.Interface)]
        ICloneProjectDialog CreateCloneProjectDialog();

        [return: MarshalAs(UnmanagedType.Interface)]
        IShareProjectDialog CreateShareProjectDialog();

        [return: MarshalAs(UnmanagedType.Interface)]
        IServerConnectionDialog CreateServerConnectionDialog();
    }
}
