/*
 * Declares a COM interface over one copper-body shape, whose regions are read by index as region
 * objects, hole flags or string data, plus an export to an SVG file.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CF191D1B-6247-4042-95B9-DCF498C79763")]
    public interface IPCB_CopperBodyShape
    { 
       int GetState_RegionCount();
       [return: MarshalAs(UnmanagedType.Interface)]
       IPCB_RegionShape2 GetState_Region(int argIndex); 
       [return: MarshalAs(UnmanagedType.I1)]
       bool GetState_IsHole(int argIndex);
       [return: MarshalAs(UnmanagedType.BStr)]
       string GetState_RegionData(int argIndex);
       void SaveToSVGFile([MarshalAs(UnmanagedType.BStr)]string argFileName);
    }
}
