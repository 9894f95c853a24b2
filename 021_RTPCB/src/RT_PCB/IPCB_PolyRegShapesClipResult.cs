/*
 * Declares the COM interface that hands back a polygon-region clip's three shape sets: new
 * primitives, cutouts and inoperable primitives.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface ID that QueryInterface matches.
    /// </summary>
    [ComVisible(true)]
    [Guid("6DD25716-5D67-4768-B804-24CF12DBAE92")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PolyRegShapesClipResult
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Shapes GetNewPrims();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Shapes GetCutouts();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Shapes GetInoperablePrims();
    }
}
