/*
 * Exposes to COM a two-slot interface: a one-byte yes/no test on a file name, then an import from
 * a file path.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E3A11D71-08EB-48A6-9345-FCEBF254EEFF")]
    public interface IPCB_SpecctraDSNFile
    {
        [return: MarshalAs(UnmanagedType.I1)] bool IsValidSpecctraDSNFile([In] string argFilename);
        void ImportFile([In] string argFilePath);
    }
}
