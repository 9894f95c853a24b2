/*
 * Declares two COM interfaces that let managed code call native board-geometry services. One turns
 * board primitives into geometric polygons from an expansion value and a layer. The other
 * measures, tests and combines contours and polygons. Both are IUnknown-based, so each call goes
 * through a vtable slot fixed by declaration order rather than by name. Set operations return
 * nothing and write into caller-supplied result objects, and IInterfaceList objects from
 * CreateInterfaceList carry batches in and out.
 */
using System.Runtime.InteropServices;
using rt_basic;

namespace RT_PCB
{
    /// <summary>
    /// InterfaceIsIUnknown gives no IDispatch, so callers cannot bind to these members late by
    /// name. The GUID is the interface ID requested from the native object, so changing it breaks
    /// the binding.
    /// </summary>
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [GuidAttribute("10D457E2-7572-46B7-891F-443D4DF7BE85")]
    public interface IPCB_ContourMaker2 : IPCB_ContourMaker
    {
        int GetState_ArcResolution();
        void SetState_ArcResolution(int argValue);
        /// <summary>
        /// COM has no overloading, so each of these eleven MakeContour declarations is a separate
        /// slot that the native side tells apart only by position. Their order must match the
        /// native table, or a call lands on the wrong primitive type.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Track argTrack, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Pad argPad, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Fill argFill, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Via argVia, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Arc argArc, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Region argRegion, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Text argText, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argPoly, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_SplitPlane argSplitPlane, int argExpansion, TV6_Layer argLayer);
        /// <summary>
        /// This matches the preceding split-plane call plus a flag. UnmanagedType.I1 sends the flag
        /// as one byte instead of the four-byte default boolean.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour([MarshalAs(UnmanagedType.Interface)] IPCB_SplitPlane argSplitPlane, int argExpansion, TV6_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argIncludeNestedHole);
        /// <summary>
        /// This appends to the contour passed in and returns nothing. It has the same parameter
        /// list as MakeContour_AddSlot, so swapping the two declarations would compile and silently
        /// call the other shape.
        /// </summary>
        void MakeContour_AddSquare([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour, int argXc, int argYc, int argxSize, int argySize, int argExpansion);
        void MakeContour_AddSlot([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour, int argXc, int argYc, int argxSize, int argySize, int argExpansion);
        /// <summary>
        /// The angles are doubles, while the centre and radius are integers. The direction flag
        /// crosses as a one-byte boolean.
        /// </summary>
        void AddArcToContour([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour, double argStartAngle, double argEndAngle, int argcx, int argcy, int argRadius, [MarshalAs(UnmanagedType.I1)] bool argClockwise);
        /// <summary>
        /// These ten declarations repeat the parameter lists of the first ten MakeContour overloads
        /// under another name and take their own slots after AddArcToContour. The nested-hole
        /// variant has no counterpart here.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_Track argTrack, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_Pad argPad, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_Fill argFill, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_Via argVia, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_Arc argArc, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_Region argRegion, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_Text argText, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argPoly, int argExpansion, TV6_Layer argLayer);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        IPCB_GeometricPolygon MakeContour_IPCB_ContourMaker2([MarshalAs(UnmanagedType.Interface)] IPCB_SplitPlane argSplitPlane, int argExpansion, TV6_Layer argLayer);
    }

    /// <summary>
    /// With no base interface, its slots start directly after the three IUnknown methods.
    /// </summary>
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [GuidAttribute("2B1D0604-EDD0-4628-BDAD-A43690E85E90")]
    public interface IPCB_ContourUtilities
    {
        /// <summary>
        /// The area comes back as a double even though contour coordinates elsewhere are integers.
        /// </summary>
        double ContourArea([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour);
        /// <summary>
        /// The point is given as integer coordinates, and the answer is marshalled as a one-byte
        /// boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool PointInContour([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour, int argx, int argy);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContourIsCW([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GeometricPolygonsTouch([MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argGeometricPolygon, [MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argBGeometricPolygon);
        /// <summary>
        /// TSetOperation selects the operation. The result parameter is an interface passed by
        /// value, so the callee cannot substitute a new object. The caller must pass an existing
        /// polygon to receive the outcome.
        /// </summary>
        void ClipSetSet(TSetOperation argSetOperation, [MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argGeometricPolygon, [MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argBGeometricPolygon, [MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argResultPolygon);
        /// <summary>
        /// This works like ClipSetSet, but the second operand is a single contour.
        /// </summary>
        void ClipSetContour(TSetOperation argSetOperation, [MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argGeometricPolygon, [MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour, [MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argResultPolygon);
        /// <summary>
        /// Both operands are contours, and the output still lands in a geometric polygon supplied
        /// by the caller.
        /// </summary>
        void ClipContourContour(TSetOperation argSetOperation, [MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour, [MarshalAs(UnmanagedType.Interface)] IPCB_Contour argBContour, [MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argResultPolygon);
        /// <summary>
        /// Nothing is returned, so the pieces can only come back through the list passed in. The
        /// caller must supply it, for example from CreateInterfaceList.
        /// </summary>
        void SplitIntoConnectedPolygons([MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argGeometricPolygon, [MarshalAs(UnmanagedType.Interface)] IInterfaceList argConnectedPolygons);
        /// <summary>
        /// This unions a whole list of polygons into one result object supplied by the caller,
        /// rather than chaining ClipSetSet calls pairwise.
        /// </summary>
        void UnionBatchSet([MarshalAs(UnmanagedType.Interface)] IInterfaceList argPolygons, [MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argResultPolygon);
        /// <summary>
        /// This is the contour counterpart of UnionBatchSet, with the same caller-supplied result.
        /// </summary>
        void UnionBatchContour([MarshalAs(UnmanagedType.Interface)] IInterfaceList argContours, [MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argResultPolygon);
        /// <summary>
        /// This yields the IInterfaceList type that SplitIntoConnectedPolygons and both UnionBatch
        /// methods take.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList CreateInterfaceList();
    }
}
