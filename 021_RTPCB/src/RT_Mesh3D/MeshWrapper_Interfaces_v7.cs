/*
 * Declares the COM types that mesh queries hand back (per-face views, hit results and
 * triangle-tree nodes) along with the plain structs and byte-sized enums passed by value across
 * the boundary. The iterator interfaces share one shape: Reset, then Next, which fills an out
 * argument and returns a one-byte bool. Tree nodes can be walked through each node's GetChildren
 * or level by level through ITriangleTreeLevelIterator.
 */
using System;

using System.Runtime.InteropServices;

namespace RT_Mesh3D
{
    /// <summary>
    /// Index accessors come in pairs: GetTriangleIndex returns one int, while GetTriangleIndices
    /// returns a TVecI3 of three vertex indices; the line pair works the same way with a TVecI2.
    /// </summary>
    [ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("407E5C67-D10E-499C-A46D-F40B46DDB591")
    ]
    public interface IMeshFace
    {
        int PartIndex();
        int FaceIndex();
        int TriangleCount();
        int StartTriangleIndex();
        int GetTriangleIndex([ In ] int argIndex);
        F3Dutils.TVecI3 GetTriangleIndices([ In ] int argIndex);
        int LineCount();
        int StartLineIndex();
        int GetLineIndex([ In ] int argIndex);
        F3Dutils.TVecI2 GetLineIndices([ In ] int argIndex);
        int PointCount();
        int StartPointIndex();
        int GetPointVertexIndex([ In ] int argIndex);
    }
    [ ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
                                        Guid("8BF2068D-B545-42AC-A9B9-654AFB3DD4C4")]
    public interface IMeshHitInfoIterator
    {
        void Reset();
        /// <summary>
        /// I1 marshals the result as one byte, so the native side must return a single-byte bool,
        /// not a four-byte BOOL.
        /// </summary>
        [ return: MarshalAs(UnmanagedType.I1) ]
        bool Next(out RT_Mesh3D.TMeshHitInfo argHitInfo);
    }
    [ ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
                                        Guid("A95C6787-8D9F-4A5B-8884-DB42700100AB")]
    public interface ITriangleTreeLevelIterator
    {
        int GetLevelIndex();
        int GetNodeCountOnCurrentLevel();
        F3Dutils.TAABB GetLevelPlaceBox();
        F3Dutils.TAABB GetLevelViewBox();
        void Reset();
        [ return: MarshalAs(UnmanagedType.I1) ]
        bool Next([ MarshalAs(UnmanagedType.Interface) ] out RT_Mesh3D.ITriangleTreeNodeIterator argNodesOnLevel);
        void ExpandChildrenOnNextLevel([ In, MarshalAs(UnmanagedType.Interface) ] RT_Mesh3D.ITriangleTreeNode argNode);
    }
    [ ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
                                        Guid("344D5A86-BB03-4A9D-A5D1-8EF50C39D658")]
    public interface ITriangleTreeNode
    {
        int Level();
        int KeyCount();
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IIndexIterator GetTriangleIndices();
        F3Dutils.TAABB PlaceBox();
        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.ITriangleTreeNodeIterator GetChildren();
        /// <summary>
        /// Returns a bare pointer that the runtime neither tracks nor marshals.
        /// </summary>
        System.IntPtr GetObjectAddress();
    }
    [ ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
                                        Guid("91E42C3C-B211-420A-9C76-9998B7B5B241")]
    public interface ITriangleTreeNodeIterator
    {
        void Reset();
        [ return: MarshalAs(UnmanagedType.I1) ]
        bool Next([ MarshalAs(UnmanagedType.Interface) ] out RT_Mesh3D.ITriangleTreeNode argNode);
    }
    /// <summary>
    /// Values count up from 0 rather than being powers of two, so they cannot be OR-ed together as
    /// flags.
    /// </summary>
    public enum TMesh3DBuildOption : byte
    {
        boRecalculateNormals = 0,
        boFixWinding = 1,
    }
    [ StructLayout( LayoutKind.Sequential, Pack = 8 ) ]
    public struct TMesh3DVertex
    {
        public F3Dutils.TVec3 FCoord;
        public F3Dutils.TVec3 FNormal;
        public F3Dutils.TVec4 FColor;
    }
    [ StructLayout( LayoutKind.Sequential, Pack = 8 ) ]
    public struct TMeshHitInfo
    {
        /// <summary>
        /// Under sequential layout the one-byte kind sits at offset 0 and the int is aligned to
        /// offset 4, leaving three padding bytes.
        /// </summary>
        private RT_Mesh3D.TMeshHitItemKind FItemKind;
        private int FItemIndex;
        private F3Dutils.TVec3 FIntersectionPoint;
    }
    public enum TMeshHitItemKind : byte
    {
        mhikTriangle = 0,
        mhikLine = 1,
        mhikPoint = 2,
        mhikAxis = 3,
    }
}
