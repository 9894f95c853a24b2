/*
 * Declares the COM interface of a polygonal shape in the PCB data model: an indexed list of
 * TPolySegment values with a point count and editing by index. It also offers geometric operations
 * such as move, mirror, rotate, signed area, winding, point containment and bounding box.
 * CreateGPCPolygon returns a raw native pointer, and its argument controls arc approximation.
 */
using PCBDataModel.Interfaces.GenericObject;
using RT_PCB;
using System;
using System.Runtime.InteropServices;

namespace PCBDataModel.Interfaces.PolygonalShape
{
    [ComVisible(true)]
    [Guid("9DD55741-D020-4796-9E65-C0FD365614F5")]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IPCBDM_PolygonalShape : IPCBDM_Object
    {
        IntPtr UID();
        Int32 GetProperty_PointCount();
        void SetProperty_PointCount( Int32 argValue );
        TPolySegment GetProperty_Segments( Int32 argIndex );
        void SetProperty_Segments( Int32 argIndex, [In] TPolySegment argValue );
        void Assign([In, MarshalAs(UnmanagedType.Interface)] IPCBDM_PolygonalShape argSource);
        void IncrementPointCount();
        void DecrementPointCount();
        void CloseLastPoint();
        void Reserve(Int32 argNewLength);
        void MoveByXY( [In] Int32 argX, [In] Int32 argY );
        void Mirror(Int32 argAxis, TMirrorOperation argMirrorOperation);
        void RotateAroundXY( [In] Int32 argX, [In] Int32 argY, [In] Double argRotationAngle );
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean ContainsArcs();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCBDM_PolygonalShape Replicate();
        void CopyTo([In, MarshalAs(UnmanagedType.Interface)] IPCBDM_PolygonalShape argTarget);
        Int32 MemoryUsed();
        Double GetSignedArea();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsClockWise();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsEditableSegment(Int32 argIndex);
        TPolySegment InsertSegmentAt(Int32 argIndex);
        void DeleteSegmentAt(Int32 argIndex);
        IntPtr CreateGPCPolygon(Int32 argArcApproximation);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean PointInShape( [In] Int32 argX, [In] Int32 argY );
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean TryGetBoundingRectangle(out Basic.TCoordRect argBoudingRectangle);
        /// <summary>
        /// GetSegmentsCount has its own vtable slot, separate from GetProperty_PointCount, and both
        /// return an Int32.
        /// </summary>
        Int32 GetSegmentsCount();
    }
}
