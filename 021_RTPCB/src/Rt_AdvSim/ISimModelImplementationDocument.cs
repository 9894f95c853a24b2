/*
 * Gives COM callers a simulation model implementation document's model file and two operations,
 * linking to a release vault and releasing, each taking a parameter string.
 */
using RT_IntegratedLibrary;
using System;
using System.Runtime.InteropServices;

namespace Rt_AdvSim
{
    [Guid("1B222543-312F-4710-9498-E824553BD2FA"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimModelImplementationDocument
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementationFile GetSimModelFile();

        /// <summary>
        /// argErrorMsg is a ref BSTR, so the implementation can replace it with a message, and the
        /// result comes back as a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool LinkDocumentToReleaseVault([In][MarshalAs(UnmanagedType.BStr)] string argParameters, [MarshalAs(UnmanagedType.BStr)] ref string argErrorMsg);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ReleaseDocument([In][MarshalAs(UnmanagedType.BStr)] string argParameters, [MarshalAs(UnmanagedType.BStr)] ref string argErrorMsg);
    }
}
