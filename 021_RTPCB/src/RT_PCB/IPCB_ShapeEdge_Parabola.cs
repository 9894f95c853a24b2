/*
 * Describes a parabolic edge fixed by a vertex and a focus point. After the base edge methods,
 * redeclared in base order to keep the leading vtable slots, it adds getters and setters for these
 * two points. It also adds a Fill that sets the vertex, focus, start and end points together.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("044DAC63-91D9-487B-9428-100C7E9ADC65")]
    public interface IPCB_ShapeEdge_Parabola : IPCB_ShapeEdge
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
        [return: MarshalAs(UnmanagedType.Struct)]
        TCoordPoint GetState_Vertex();
        [return: MarshalAs(UnmanagedType.Struct)]
        TCoordPoint GetState_Focus();
        void SetState_Vertex([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argValue);
        void SetState_Focus([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argValue);
        /// <summary>
        /// Unlike the circle and ellipse Fill methods, this one takes no direction flag.
        /// </summary>
        void Fill([MarshalAs(UnmanagedType.Struct), In] TCoordPoint argVertex, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argFocus, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argStartPt, [MarshalAs(UnmanagedType.Struct), In] TCoordPoint argEndPt);
    }
}
