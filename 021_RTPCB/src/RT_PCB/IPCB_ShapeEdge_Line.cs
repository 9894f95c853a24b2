/*
 * Declares the straight-line edge. It adds nothing to the base edge but must still redeclare the
 * ten base methods in base order, because an IUnknown-based interface gets no inherited vtable
 * slots in interop.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D300247D-A67A-4908-8909-F27AC40287C6")]
    public interface IPCB_ShapeEdge_Line : IPCB_ShapeEdge
    {
        new TCoordPoint GetState_StartPt();
        new TCoordPoint GetState_EndPt();
        new int GetState_SubPtCount();
        new TCoordPoint GetState_SubPt(int argIndex);
        new TPCB_ShapeEdgeType GetState_EdgeType();
        new string GetState_UserData();
        new void SetState_StartPt([In] TCoordPoint argValue);
        new void SetState_EndPt([In] TCoordPoint argValue);
        new void SetState_UserData([In] string argValue);
        new void ClearShape();
    }
}
