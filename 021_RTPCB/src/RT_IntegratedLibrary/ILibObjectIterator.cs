/*
 * Declares a COM interface whose two calls each return a one-byte boolean and hand back a
 * report-info object through an out interface pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_IntegratedLibrary
{
    [Guid("49287D38-B57F-4198-A592-89E795A15FA0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibObjectIterator
    {
        /// <summary>
        /// MarshalAs I1 makes the native return a single byte rather than a four-byte BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetFirstLibObject([MarshalAs(UnmanagedType.Interface)] out ILibObjectReportInfo argInfo );
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetNextLibObject([MarshalAs(UnmanagedType.Interface)] out ILibObjectReportInfo argInfo );
    }
}
