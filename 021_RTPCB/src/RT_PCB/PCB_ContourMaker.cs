/*
 * Declares two IUnknown-based COM interfaces: an editable list of integer vertex coordinates with
 * count, area, transform and splice calls, and a maker that takes a board item with an expansion
 * and layer and returns a geometric polygon, plus helpers that take a contour as their target.
 * Calls dispatch by vtable slot in declaration order, so member order and both Guids must stay as
 * they are.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// Slots start at 3 after the IUnknown methods: GetState_Count is slot 3 and EnsureCapacity
    /// slot 21.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("42B817CE-E566-4F2B-8CEC-BDC631E9FD67")]
    public interface IPCB_Contour
    {
        int GetState_Count();
        void SetState_Count(int argValue);
        double GetState_Area();
        /// <summary>
        /// X and Y of a vertex are read and written through separate calls; the managed side does
        /// not check argI, so its range is a native rule.
        /// </summary>
        int GetState_PointX(int argI);
        int GetState_PointY(int argI);
        void SetState_PointX(int argI, [In] int argValue);
        void SetState_PointY(int argI, [In] int argValue);
        void Rotate(double argngleInDegrees);
        void Translate(int argx, int argy);
        void RotateAboutPoint(double argngleInDegrees, int argx, int argy);
        void Clear();
        void AddPoint(int argx, int argy);
        void InsertPoint(int argIndex, int argx, int argy);
        void DeletePoint(int argIndex);
        /// <summary>
        /// Overloads are allowed because each declaration takes its own slot: this ranged form is
        /// slot 17 and the whole-contour form slot 18. Swapping them would send calls to the wrong
        /// native function with the wrong argument count.
        /// </summary>
        void AddContour([In, MarshalAs(UnmanagedType.Interface)] IPCB_Contour argC, [In] int argStartIndex, [In] int argEndIndex);
        void AddContour([In, MarshalAs(UnmanagedType.Interface)] IPCB_Contour argC);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Contour Replicate();
        /// <summary>
        /// The vertex list comes back as a raw pointer the marshaller neither wraps nor frees.
        /// </summary>
        System.IntPtr GetState_VertexList();
        void EnsureCapacity(int argValue);
    }

    /// <summary>
    /// GetState_ArcResolution is slot 3 here, following QueryInterface, AddRef and Release.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E17D79DB-D00E-457A-933E-24461E73CB51")]
    public interface IPCB_ContourMaker
    {
        int GetState_ArcResolution();
        void SetState_ArcResolution(int argValue);
        /// <summary>
        /// Eleven MakeContour overloads occupy slots 5 through 15 in this order. C# picks an
        /// overload by the argument's static type, so a track held in an IPCB_Primitive variable
        /// goes to this slot-5 form, not the slot-6 track form.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Track argTrack, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Pad argPad, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Fill argFill, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Via argVia, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Arc argArc, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Region argRegion, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Text argText, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argPoly, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_SplitPlane argSplitPlane, int argExpansion, TV6_Layer argLayer);
        /// <summary>
        /// The extra one-byte bool is the only difference from the previous overload, which
        /// occupies its own separate slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_SplitPlane argSplitPlane, int argExpansion, TV6_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argIncludeNestedHole);
        /// <summary>
        /// These helpers return nothing, so any result can only show up through the contour object
        /// passed in.
        /// </summary>
        void MakeContour_AddSquare([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour, int argXc, int argYc, int argxSize, int argySize, int argExpansion);
        void MakeContour_AddSlot([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour, int argXc, int argYc, int argxSize, int argySize, int argExpansion);
        /// <summary>
        /// Angles cross as eight-byte doubles and the direction flag as a single byte.
        /// </summary>
        void AddArcToContour([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour, double argStartAngle, double argEndAngle, int argcx, int argcy, int argRadius, [MarshalAs(UnmanagedType.I1)] bool argClockwise);
    }
}
