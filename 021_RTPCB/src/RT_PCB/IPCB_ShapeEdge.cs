/*
 * Defines the edge contract shared by every shape-edge type, plus the B-spline edge built on it.
 * In managed interop, an IUnknown-based COM interface does not inherit its base's vtable slots.
 * The derived interface therefore redeclares all ten base methods with new, in the same order,
 * before its own members. Those redeclarations fill the first slots, and dropping or reordering
 * one would shift every B-spline method onto the wrong native function.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CB16E631-5E26-47D2-8C81-B4CC05EAB211")]
    public interface IPCB_ShapeEdge
    {
        TCoordPoint GetState_StartPt();
        TCoordPoint GetState_EndPt();
        int GetState_SubPtCount();
        TCoordPoint GetState_SubPt(int argIndex);
        TPCB_ShapeEdgeType GetState_EdgeType();
        string GetState_UserData();
        void SetState_StartPt([In] TCoordPoint argValue);
        void SetState_EndPt([In] TCoordPoint argValue);
        void SetState_UserData([In] string argValue);
        void ClearShape();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("FB53B62F-D750-44D9-8B8B-31376743BB99")]
    public interface IPCB_ShapeEdge_BSpline : IPCB_ShapeEdge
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
        /// <summary>
        /// The B-spline members start after the ten base slots. Control points and knots are read
        /// and written one index at a time, each with its own count getter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsClosed();
        [return: MarshalAs(UnmanagedType.Struct)]
        TCoordPoint GetState_CPoint(int argI);
        int GetState_CPointsCount();
        int GetState_Degree();
        double GetState_Knot(int argI);
        int GetState_KnotCount();
        void SetState_IsClosed([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_CPoint(int argI, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argValue);
        void SetState_CPointsCount([MarshalAs(UnmanagedType.I4), In] int argValue);
        void SetState_Degree([MarshalAs(UnmanagedType.I4), In] int argValue);
        void SetState_Knot(int argI, [MarshalAs(UnmanagedType.R8), In] double argValue);
        void SetDefaultKnots();
    }
}
