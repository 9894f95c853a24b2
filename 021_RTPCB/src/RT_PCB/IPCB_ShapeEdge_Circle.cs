/*
 * Describes a circle or arc edge. The base edge methods are redeclared first, in base order, so
 * they keep the leading vtable slots. After them come the center, an integer radius, the direction
 * and closed flags, and their setters. FillClosed sets a full circle from center and radius alone,
 * while Fill takes center, both end points, radius, direction and the start and end angles in one
 * call.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8FEFE551-262B-44D3-BE4E-30B671F70BC6")]
    public interface IPCB_ShapeEdge_Circle : IPCB_ShapeEdge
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
        TCoordPoint GetState_Center();
        int GetState_Radius();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ClockWise();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsClosed();
        void SetState_Center([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argValue);
        void SetState_Radius([MarshalAs(UnmanagedType.I4), In] int argValue);
        void SetState_ClockWise([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_IsClosed([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void FillClosed([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argCenter, [MarshalAs(UnmanagedType.I4), In] int argRadius);
        void Fill([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argCenter, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argStartPt, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argEndPt, [MarshalAs(UnmanagedType.I4), In] int argRadius, [MarshalAs(UnmanagedType.I1), In] bool argClockWise, [MarshalAs(UnmanagedType.R8), In] double argngleStart, [MarshalAs(UnmanagedType.R8), In] double argngleEnd);
        /// <summary>
        /// The angle getters sit after Fill rather than beside the other getters. Their slot
        /// positions depend on this order, so they must stay here.
        /// </summary>
        double GetState_AngleStart();
        double GetState_AngleEnd();
    }
}
