/*
 * Declares the COM binding for an object that loads a footprint library from a file into an
 * IPCB_Library and saves one back out. Each operation reports its result as a one-byte bool.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [Guid("C7CFE854-3A71-4096-9BC7-7DB4549AABCA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_LibraryLoaderSaver
    {
        /// <summary>
        /// The filename has only [In], so it is sent one way as a BSTR, the COM interface default.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool LoadFromFile([MarshalAs(UnmanagedType.Interface)] IPCB_Library argPCBLibrary, [In] String argFilename);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SaveToFile([MarshalAs(UnmanagedType.Interface)] IPCB_Library argPCBLibrary, [In] String argFilename);
    }
}
