/*
 * Declares a COM-visible, IUnknown-based factory that gives callers IVcsFileNames lists as COM
 * interface pointers, either built from one BSTR file name or empty.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using RT_VcsInterfaces;

namespace RT_VCSFileNames
{
    [ComVisible(true)]
    [Guid("3E83D6D9-4F3B-46EB-AE81-064CBBDB1036")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVcsFileNamesFactory
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IVcsFileNames CreateFromSingleFileName([MarshalAs(UnmanagedType.BStr)] string argFileName);
        [return: MarshalAs(UnmanagedType.Interface)]
        IVcsFileNames GetEmptyList();
    }
}
