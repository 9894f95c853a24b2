/*
 * Declares the COM results of a geometry build. IPCB_GeometryItems is an indexed collection read
 * through Count and Item. Each IPCB_GeometryItem gives a box through GetAABB and, for a chosen
 * layer and geometry layer type, the IPCB_GeometryLayerData that holds its shapes.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EA57CBA8-9FE9-4B50-983B-FD99261E28BE")]
    public interface IPCB_GeometryItem
    {
        /// <summary>
        /// The six out floats are the low and high corners of the box on x, y and z.
        /// </summary>
        void GetAABB(
            out float argLowX,
            out float argLowY, 
            out float argLowZ, 
            out float argHighX,
        out float argHighY, 
            out float argHighZ);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometryLayerData GetLayerData(
            Basic.TV7_Layer argLayer,
            TGeometryLayerType argGType);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("83D585FF-21D1-4E36-BB6F-6746461281A9")]
    public interface IPCB_GeometryItems
    {
        int Count();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometryItem Item(int argIndex);
    }
}
