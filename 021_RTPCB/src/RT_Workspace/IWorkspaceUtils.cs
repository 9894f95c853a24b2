namespace RT_Workspace
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A COM visible interface into the Workspace Explorer wrapper.
    /// </summary>
    /// <remarks>
    /// The Workspace Explorer wrapper is undocumented, and is not intended for direct use.
    /// Please see the Melnotro Designer user documentation (Help files) for more information on using
    /// the Workspace Manager System API (WMS API).
    /// </remarks>
    /// <exclude/>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("7169C4C2-120F-4BAF-A78F-CDBD63CD07F5")]
    public interface IWorkspaceUtils
        {
        /// <summary>
        /// The short-string lookups and TErrorKind parsing cross COM as BSTRs, so callers pass
        /// ordinary .NET strings and the marshaller owns the copies.
        /// </summary>
        TConnectionCode GetConnectionCodeByShortString([In][MarshalAs(UnmanagedType.BStr)] String argShortString);
        [return: MarshalAs(UnmanagedType.BStr)] String GetConnectionNameByShortString([In][MarshalAs(UnmanagedType.BStr)] String argShortString);
        TErrorKind GetErrorKindFromString(
            [In][MarshalAs(UnmanagedType.BStr)] String argString);

        /// <summary>
        /// The level type comes from RT_ClientServerInterface, not this namespace, so changes to
        /// that enum change what this method accepts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] String ErrorLevelToString(
            [In] RT_ClientServerInterface.TErrorLevel argErroLevel);
        };
}
