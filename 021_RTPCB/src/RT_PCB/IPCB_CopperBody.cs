/*
 * Declares a COM interface over one copper body. It returns the body's net, layer, suffix and
 * hash, an X and Y offset, a reference body, and shapes read by count and index, and it exports
 * the body to a file, a BSTR string and an SVG file.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("59D338B4-C1D2-476C-88B3-5104DD7C528B")]
    public interface IPCB_CopperBody
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetState_Net(); 
        string GetState_Suffix();
        Basic.TV7_Layer GetState_Layer();
        string GetState_Hash();
        void ExportToFile(string argFileName);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_CopperBody GetReferenceBody();
        int GetXOffset();
        int GetYOffset();
        int GetState_ShapeCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_CopperBodyShape GetState_Shape(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToString();
        void SaveToSVGFile([MarshalAs(UnmanagedType.BStr)]string argFileName);
    }
}
