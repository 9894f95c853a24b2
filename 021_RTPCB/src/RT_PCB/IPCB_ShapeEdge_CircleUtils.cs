/*
 * Exposes a single double, the central angle, through a getter and setter, outside the shape-edge
 * hierarchy.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6D619279-6C54-446A-9951-091C50694A30")]
    public interface IPCB_ShapeEdge_CircleUtils
    {
        double Get_CentralAngle();
        void Set_CentralAngle([MarshalAs(UnmanagedType.R8), In] double argValue);
    }
}
