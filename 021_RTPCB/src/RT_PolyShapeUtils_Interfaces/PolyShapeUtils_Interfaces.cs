/*
 * Declares the COM contracts and plain value types for 2D shape work. Shapes are built from
 * ordered line or arc edges and can be grouped into multi-shapes. There are point and rectangle
 * lists, a quad tree over rectangles, a region splitter with tree-shaped results, and a factory
 * that creates the objects. Geometry passes by value as TPoint2D and TRect2D, and objects pass as
 * IUnknown interface pointers. Each interface's method order is its vtable layout, so inserting or
 * reordering a method changes which slot a call lands on.
 */
namespace RT_PolyShapeUtils_Interfaces
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    /// <summary>
    /// Shapes are reached by integer index, counted by GetShapeCount. CreateShape and AddShape are
    /// separate calls, as are DeleteShape for one index and ClearShapes for all.
    /// </summary>
    [ComVisible(true), Guid("1C6BF485-DB27-4743-AD90-ED7E1FC53A3E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMultiShape
    {
        int GetShapeCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape GetShape(int argI);
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape CreateShape();
        void AddShape([MarshalAs(UnmanagedType.Interface)] IShape argShape);
        void DeleteShape(int argIndex);
        void ClearShapes();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape FindParentShapeForHole([MarshalAs(UnmanagedType.Interface)] IShape argHoleShape);
    }

    [ComVisible(true), Guid("2C316984-C2B5-481B-BEC7-9E195CC989DA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMultiShapeUtils
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IMultiShape RemoveNecks(double argMinNeckWidth, double argMinIslandArea);
    }

    /// <summary>
    /// GetPoint returns a copy of the struct. Editing the returned TPoint2D leaves the stored point
    /// unchanged.
    /// </summary>
    [Guid("C56E70AB-43D2-4DC9-97D3-777D5FEA5DF8"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPoint2DList
    {
        TPoint2D GetPoint(int argIndex);
        void AddPoint(TPoint2D argValue);
        int GetCount();
    }

    /// <summary>
    /// Rebuild receives the rectangle list to index together with a per-quad object limit.
    /// GetObjectsInRect takes the query rectangle by value and returns the matches as an IRectList.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true), Guid("EC2096ED-BE0F-492C-917E-80E50819C161")]
    public interface IQuadTree
    {
        void Rebuild([MarshalAs(UnmanagedType.Interface)] IRectList argObjects, int argMaxObjectsInQuad);
        void Clear();
        [return: MarshalAs(UnmanagedType.Interface)]
        IRectList GetObjectsInRect(TRect2D argInsideRect);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true), Guid("ABB70C22-3239-4D03-AF1A-88001909AE9B")]
    public interface IRect
    {
        TRect2D GetRect();
    }

    /// <summary>
    /// GetBounds returns one TRect2D by value, with fields in MinX, MinY, MaxX, MaxY order.
    /// </summary>
    [Guid("153731E1-E489-4340-910C-9564F4DC5871"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IRectList
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IRect GetRect(int argIndex);
        void AddRect([MarshalAs(UnmanagedType.Interface)] IRect argValue);
        int GetCount();
        TRect2D GetBounds();
    }

    /// <summary>
    /// The splitter's inputs come through SetSourceShape, AddSplitLine and IdentifyShape, each
    /// split line given as a start and end point. Clear methods reset the lines and the
    /// identifications, and Execute runs the split. Output is read three ways: a split-line tree, a
    /// shape tree, and a flat list indexed up to GetResultFlatListShapeCount.
    /// </summary>
    [Guid("60D7B1DA-DAA2-40D2-948D-105F004723E3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IRegionShapeSplitter
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape CreateEmptyShape();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape GetSourceShape();
        void SetSourceShape([MarshalAs(UnmanagedType.Interface)] IShape argSourceShape);
        void ClearSplitLines();
        void AddSplitLine(TPoint2D argStartPoint, TPoint2D argEndPoint);
        int GetSplitLineCount();
        void ClearShapeIdentification();
        /// <summary>
        /// The name goes in as an [In] BSTR, so nothing is copied back. The root flag is passed as
        /// a single byte.
        /// </summary>
        void IdentifyShape(TPoint2D argPointInShape, [In, MarshalAs(UnmanagedType.BStr)] string argShapeName, [MarshalAs(UnmanagedType.I1)] bool argIsRootShape);
        void Execute();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISplitNode GetResultSplitRootNode();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShapeNode GetResultShapeRootNode();
        int GetResultFlatListShapeCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape GetResultFlatListShape(int argShapeIndex);
    }

    /// <summary>
    /// Edges are kept in index order. InsertEdge places the edge before argBeforeIndex, and
    /// IndexOfEdge maps an edge back to its position. CreateEdge takes a TShapeEdgeType to choose
    /// between line and arc, while AddEdge and InsertEdge are separate calls.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3018E4A5-2D3B-41BE-9951-E75400F114E0")]
    public interface IShape
    {
        int GetEdgeCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShapeEdge GetEdge(int argI);
        [return: MarshalAs(UnmanagedType.Interface)]
        IShapeEdge CreateEdge(TShapeEdgeType argType);
        void AddEdge([MarshalAs(UnmanagedType.Interface)] IShapeEdge argEdge);
        void InsertEdge([MarshalAs(UnmanagedType.Interface)] IShapeEdge argEdge, int argBeforeIndex);
        void DeleteEdge(int argIndex);
        void ClearEdges();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        void SetName([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsRoot();
        void SetIsRoot([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsHole();
        void SetIsHole([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsClosed();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsClockWise();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasArcs();
        int IndexOfEdge([MarshalAs(UnmanagedType.Interface)] IShapeEdge argEdge);
        void CloseShape();
    }

    /// <summary>
    /// .NET COM interop does not merge a base interface's methods into a derived IUnknown
    /// interface's vtable. That is why the seven IShapeEdge methods are declared again here first,
    /// in the same order, before the arc-only members. IShapeLineEdge follows the same rule.
    /// </summary>
    [Guid("8589FC2F-9FE5-4FDA-B997-8D5BF349DC42"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShapeArcEdge : IShapeEdge
    {
        TPoint2D GetStartPoint();
        TPoint2D GetEndPoint();
        TShapeEdgeType GetEdgeType();
        int GetTag();
        void SetStartPoint(TPoint2D argValue);
        void SetEndPoint(TPoint2D argValue);
        void SetTag(int argValue);
        TPoint2D GetCenter();
        double GetRadius();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsClockWise();
        void SetCenter(TPoint2D argValue);
        void SetIsClockWise([MarshalAs(UnmanagedType.I1)] bool argValue);
        double GetStartAngle();
        double GetEndAngle();
        double GetArcAngleRange();
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("E677E76D-4087-422B-83C1-0502775EA92A")]
    public interface IShapeEdge
    {
        TPoint2D GetStartPoint();
        TPoint2D GetEndPoint();
        TShapeEdgeType GetEdgeType();
        int GetTag();
        void SetStartPoint(TPoint2D argValue);
        void SetEndPoint(TPoint2D argValue);
        void SetTag(int argValue);
    }

    [Guid("C9E4AD01-9AC5-4576-A2C1-4F2C35233C84"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShapeEdgeUtils
    {
        /// <summary>
        /// These methods work on one edge, and GetEdgeIntersectionCount compares it against a
        /// second edge.
        /// </summary>
        TRect2D GetEdgeRect();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShapeEdge CloneEdge();
        double DistanceToPoint(TPoint2D argPoint);
        double GetEdgeLength();
        TPoint2D GetClosestEdgePoint(TPoint2D argFromPoint);
        TPoint2D GetProjectedPointFromEdgeStart(double argDistanceFromStart);
        /// <summary>
        /// The count comes back as the return value, and two crossing points come back through out
        /// structs written by the callee.
        /// </summary>
        int GetEdgeIntersectionCount([MarshalAs(UnmanagedType.Interface)] IShapeEdge argSecondEdge, out TPoint2D argCrossPoint1, out TPoint2D argCrossPoint2);
    }

    [Guid("CF1A2FAE-8A87-4738-847F-A5728F62AF9D"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShapeFactory
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IMultiShape CreateMultiShape();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape CreateShape();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShapeEdge CreateEdge(TShapeEdgeType argType);
        [return: MarshalAs(UnmanagedType.Interface)]
        IQuadTree CreateQuadTree();
        [return: MarshalAs(UnmanagedType.Interface)]
        IRectList CreateRectList();
    }

    [ComVisible(true), Guid("85AEBB4D-ACF7-4A5E-9FFA-D651B00CFBEF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShapeLineEdge : IShapeEdge
    {
        TPoint2D GetStartPoint();
        TPoint2D GetEndPoint();
        TShapeEdgeType GetEdgeType();
        int GetTag();
        void SetStartPoint(TPoint2D argValue);
        void SetEndPoint(TPoint2D argValue);
        void SetTag(int argValue);
    }

    /// <summary>
    /// Nodes form a tree through GetParentNode and the indexed children, counted by
    /// GetChildrenNodeCount. AddChildNode takes a shape and returns the new child node.
    /// </summary>
    [Guid("CED0627D-C59C-4993-99EE-B06DED9D2E96"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IShapeNode
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IShapeNode GetParentNode();
        int GetChildrenNodeCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShapeNode GetChildNode(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IShapeNode AddChildNode([MarshalAs(UnmanagedType.Interface)] IShape argChildShape);
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape GetShape();
        void SetShape([MarshalAs(UnmanagedType.Interface)] IShape argShape);
    }

    [Guid("0181FCFE-4426-4C38-85C7-510BAE222E05"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShapeUtils
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsPointInside(TPoint2D argPoint);
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape GetReversedShape();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape CloneShape();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape GetApproximatedShape(double argccuracy);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPoint2DList GetShapePoints();
        /// <summary>
        /// The 5 in this name equals its zero-based position. Removing it would shift RestoreArcs
        /// into a different slot.
        /// </summary>
        void DoNotUse_GetShapeArea_5();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape RestoreArcs(double argTolerance, [MarshalAs(UnmanagedType.I1)] bool argIsContourClockwise, [MarshalAs(UnmanagedType.I1)] bool argKeepArcsInsideContour);
    }

    /// <summary>
    /// Each node records one split line by index and endpoints. It links to a parent and to left
    /// and right nodes, and it carries the shapes on its left and right.
    /// </summary>
    [Guid("CED0627D-C59C-4993-99EE-B06DED9D2E96"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISplitNode
    {
        int GetSplitLineIndex();
        TPoint2D GetSplitLineStartPoint();
        TPoint2D GetSplitLineEndPoint();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISplitNode GetParentNode();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISplitNode GetLeftNode();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISplitNode GetRightNode();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape GetLeftShape();
        [return: MarshalAs(UnmanagedType.Interface)]
        IShape GetRightShape();
    }

    /// <summary>
    /// Sequential layout with Pack = 1 gives two doubles in X, Y order, 16 bytes with no padding.
    /// Field order must match the struct on the other side.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TPoint2D
    {
        public double X;
        public double Y;
    }

    /// <summary>
    /// Four doubles in MinX, MinY, MaxX, MaxY order, 32 bytes and passed by value. Swapping any two
    /// fields would swap the coordinates the other side reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TRect2D
    {
        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;
    }

    /// <summary>
    /// Byte-sized across interop. The value 0 selects a line edge and 1 an arc edge, and these must
    /// match the implementer's values.
    /// </summary>
    public enum TShapeEdgeType : byte
    {
        etLine = 0,
        etArc = 1
    } 
}
