/*
 * Declares a COM dialog for creating a project that can rewrite its parameter string in place.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ProjectDialogs {
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F98FAD71-DD16-4A98-84EB-C338A7D36CAC")]
    public interface ICreateProjectDialog {
        /// <summary>
        /// argParameters is ref, so the caller's BSTR goes in and may come back changed; the
        /// description, parameter list and a 64-bit validate duration return as outs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Run([MarshalAs(UnmanagedType.BStr)] ref string argParameters, [In] long argOpenElapsedTime, [MarshalAs(UnmanagedType.BStr)] out string argDescription, [MarshalAs(UnmanagedType.Interface)] out RT_CommonInterfaces.IInterfaces argParameterList, out long argValidateDuration);
    }
}
