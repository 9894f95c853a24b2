/*
 * Describes an elliptical edge defined by three points (center, minor point and major point) plus
 * the direction and closed flags. The base edge methods are redeclared first, in base order, to
 * hold the leading vtable slots. Values can be set one at a time through the setters or all
 * together. FillClosed takes only the three defining points, while Fill also takes start and end
 * points and the direction.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5878F3B2-9C5A-4DBC-9C77-140587BB5D13")]
    public interface IPCB_ShapeEdge_Ellipse : IPCB_ShapeEdge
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
        /// Only the ellipse-specific members carry explicit struct and one-byte bool marshaling;
        /// the redeclared base methods use the defaults.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        TCoordPoint GetState_MinorPt();
        [return: MarshalAs(UnmanagedType.Struct)]
        TCoordPoint GetState_MajorPt();
        [return: MarshalAs(UnmanagedType.Struct)]
        TCoordPoint GetState_Center();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ClockWise();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsClosed();
        void SetState_MinorPt([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argValue);
        void SetState_MajorPt([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argValue);
        void SetState_Center([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argValue);
        void SetState_ClockWise([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_IsClosed([MarshalAs(UnmanagedType.I1), In] bool argValue);
        /// <summary>
        /// FillClosed takes no start or end points and no direction; Fill is the form that also
        /// takes them.
        /// </summary>
        void FillClosed([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argCenter, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argMinorPt, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argMajorPt);
        void Fill([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argCenter, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argMinorPt, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argMajorPt, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argStartPt, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argEndPt, [MarshalAs(UnmanagedType.I1), In] bool argClockWise);
    }
}
