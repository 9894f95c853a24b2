/*
 * COM-visible service contract that returns the user's workspaces as an interface list, a service
 * URL, and a license check result.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace Rt_EDMS
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown )]
    [Guid("E64098EB-B2AA-48F2-B7CD-08EDACA275D6")]
    public interface IEDMS_WorkspaceService
    {
        /// <summary>
        /// Both calls that take argErrorMsg return a message through an out BSTR alongside their
        /// result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetUserWorkspaces([MarshalAs(UnmanagedType.BStr)]out string argErrorMsg);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetServiceURL();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckADWAccountLicense([MarshalAs(UnmanagedType.BStr)]out string argErrorMsg);
    }
}
