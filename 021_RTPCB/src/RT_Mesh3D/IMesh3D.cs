using System;

using System.Runtime.InteropServices;

namespace RT_Mesh3D
{
    /// <summary>
    /// This is a COM interface derived from IUnknown, so the vtable slot order follows declaration
    /// order. Adding, removing or reordering members breaks native callers that were built against
    /// this layout.
    /// </summary>
    [ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("D1EF8CA9-36EB-42F4-A509-42CC0E3BA555")
    ]
    public interface IMesh3D
    {
        /// <summary>
        /// Each query below returns its data from the native mesh. Struct returns are marshalled by
        /// value, so changing the shape of an F3Dutils struct changes the wire layout.
        /// </summary>
        F3Dutils.TAABB AABB();
        int FaceCount();
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IMeshFace GetFace(int argIndex);
        int PartCount();
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IIndexIterator GetAllParts();
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IIndexIterator GetFacesForPart(int argPartIndex);
        [ return: MarshalAs(UnmanagedType.BStr) ]
        String GetNameOfPart(int argPartIndex);
        int FindPart([ MarshalAs(UnmanagedType.BStr) ] string argPartName);
        /// <summary>
        /// The return is marshalled as a one-byte bool (I1) rather than a 4-byte Win32 BOOL. This
        /// has to match the native return width.
        /// </summary>
        [ return: MarshalAs(UnmanagedType.I1) ]
        bool PartHasTransparentTriangles(int argPartIndex);
        /// <summary>
        /// Reports a part's triangles as a contiguous block. The range covers the indices from
        /// argStartTriangleIndex to argStartTriangleIndex + argTriangleCount - 1, so start 10 with
        /// count 4 covers triangles 10 to 13.
        /// </summary>
        void GetPartTriangleRange(int argPartIndex, 
                                    out int argStartTriangleIndex,
                                    out int argTriangleCount);
        void GetPartLineRange(int argPartIndex, 
                                out int argStartLineIndex,
                                out int argLineCount);
        int VertexCount();
        F3Dutils.TVec3 GetVertexCoord([ In ] int argIndex);
        F3Dutils.TVec3 GetVertexNormal([ In ] int argIndex);
        F3Dutils.TVec4 GetVertexColor([ In ] int argIndex);
        /// <summary>
        /// The tree node is passed back into the mesh that produced it, so the box is computed by
        /// this mesh rather than by the node itself.
        /// </summary>
        F3Dutils.TAABB GetTreeNodePlaceBox([ In, MarshalAs(UnmanagedType.Interface) ] RT_Mesh3D.ITriangleTreeNode argTreeNode);
        F3Dutils.TAABB GetTreeNodeViewBox([ In, MarshalAs(UnmanagedType.Interface) ] RT_Mesh3D.ITriangleTreeNode argTreeNode);
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.ITriangleTreeNode GetTreeRootNode();
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.ITriangleTreeNodeDFSIterator GetTreeDFSIterator();
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.ITriangleTreeLevelIterator GetTreeLevelIterator();

        int TriangleCount();
        /// <summary>
        /// Returns three vertex indices, which are valid for GetVertexCoord, GetVertexNormal and
        /// GetVertexColor.
        /// </summary>
        F3Dutils.TVecI3 Triangle(int argIndex);
        int TriangleToFaceIndex(int argTriangleIndex);
        F3Dutils.TTriangle TriangleByIndex(int argIndex);
        
        int LineCount();
        F3Dutils.TVecI2 Line(int argIndex);
        int LineToFaceIndex(int argLineIndex);
        
        int PointCount();
        /// <summary>
        /// Returns a vertex index rather than a coordinate.
        /// </summary>
        int Point(int argIndex);
        int PointToFaceIndex(int argPointIndex);
        
        int AxisCount();
        F3Dutils.TVecI2 Axis(int argIndex);
        F3Dutils.TLine AxisByIndex(int argIndex);
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IIndexIterator GetFacesForAxis(int argAxisIndex);

        /// <summary>
        /// Searches for intersections off the given ray segment with the mesh. Returns the iterator object with
        /// all intersection items.
        /// </summary>
        /// <param name="argRayOrigin">[constref] Ray segment start. </param>
        /// <param name="argRayDirection">[constref] Ray direction vector. </param>
        /// <param name="argObjectKindSet">[constref] A set TMeshHitItemKindSet with the item types to be presented in the result list. </param>
        /// <param name="argSplineHitTolerance">[constref] Allowed distance tolerance off the ray to the treated as hit with a line or axis item. </param>
        /// <param name="argSplineHitAxisElongation">[constref] Axis items elongation factor for the sake of searching hits with them.</param>
        /// <param name="argFaceFilter">Map filter object.</param>
        /// <returns>Intersection items iterator object.</returns>
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IMeshHitInfoIterator RayCast([ In ] F3Dutils.TVec3 argRayOrigin, 
                                  [ In ] F3Dutils.TVec3 argRayDirection,
                                  [ In ] RT_Mesh3D.TMeshHitItemKindSet argObjectKindSet,
                                  [ In ] float argSplineHitTolerance,
                                  [ In ] float argSplineHitAxisElongation,
                                  [ In, MarshalAs(UnmanagedType.Interface) ] RT_Mesh3D.IMeshFaceFilter argFaceFilter);

        /// <summary>
        /// Searches copmlanar triangles against the given "plane". 
        /// </summary>
        /// <param name="argPlane">[constref] Base plane reference. </param>
        /// <param name="argTolerance">[constref] Is used to calculate the angle delta: 1 - Cos(argTolerance).</param>
        /// <param name="argFaceFilter">Map filter object.</param>
        /// <returns>Returns the iterator object with the indices of the triangles matching the search criteria.</returns>
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IIndexIterator GetCoplanarTriangles([ In ] F3Dutils.TPlane argPlane, 
                                        [ In ] float argTolerance, 
                                        [ In, MarshalAs(UnmanagedType.Interface) ] RT_Mesh3D.IMeshFaceFilter argFaceFilter);

        /// <summary>
        /// This slot is kept in place. The placeholder entries below hold their vtable positions so
        /// that later members keep their offsets.
        /// </summary>
        long EstimateSaveStreamSize();
        /// <summary>
        /// Obsolete.
        /// </summary>
        void DoNotUse_SaveToStream_37();
        
        /// <summary>
        /// Obsolete. Use LoadMesh method instead.
        /// </summary>
        void DoNotUse_LoadFromStream_38();
    }
}
