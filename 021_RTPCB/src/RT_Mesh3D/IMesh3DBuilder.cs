/*
 * Declares the COM interface for assembling a mesh: parts are named and given faces, primitives
 * are added per face index, other meshes can be added under a 4x4 transform, and Build returns an
 * IMesh3D. LoadMesh returns an IMesh3D from a raw memory block and its size instead.
 */
using System;

using System.Runtime.InteropServices;

namespace RT_Mesh3D
{
    /// <summary>
    /// With an IUnknown-only layout, callers bind by vtable slot, so declaration order is the
    /// binary contract; moving or removing a member shifts every later slot.
    /// </summary>
    [ ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("109FE334-491C-4233-BBC0-1EA94954F699")
    ]
    public interface IMesh3DBuilder
    {
        void SetPartName(int    argPartIndex, 
                            [ In, MarshalAs(UnmanagedType.BStr) ]  string  argPartName);

        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IMeshFace AddFace(int argPartIndex);
        void AddTriangle([ In ] RT_Mesh3D.TMesh3DVertex argVertex1, 
                            [ In ] RT_Mesh3D.TMesh3DVertex argVertex2,
                            [ In ] RT_Mesh3D.TMesh3DVertex argVertex3,
                            int                                         argFaceIndex);

        /// <summary>
        /// Names three vertices by index as a TVecI3 instead of passing full vertex records; as a
        /// separate overload it occupies its own vtable slot.
        /// </summary>
        void AddTriangle([ In ] F3Dutils.TVecI3 argVertexIndices, 
                            int                         argFaceIndex);

        void AddLine([ In ] RT_Mesh3D.TMesh3DVertex argVertex1,
                            [ In ] RT_Mesh3D.TMesh3DVertex argVertex2, 
                            int                                         argFaceIndex);

        void AddPoint([ In ] RT_Mesh3D.TMesh3DVertex argVertex, 
                            int                                   argFaceIndex);
        
        void AddAxis([ In ] RT_Mesh3D.TMesh3DVertex argVertex1, 
                            [ In ] RT_Mesh3D.TMesh3DVertex argVertex2, 
                            int                                         argFaceIndex);
        
        void AddMesh([ In, MarshalAs(UnmanagedType.Interface) ] RT_Mesh3D.IMesh3D argMesh, 
                            [ In ] F3Dutils.TMat4 argTransform);

        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IMesh3D Build([ In ] RT_Mesh3D.TMesh3DBuildOptions argOptions);

        [ return: MarshalAs(UnmanagedType.Interface) ]
        RT_Mesh3D.IMesh3D LoadMesh(System.IntPtr argMeshData, int argDataSize);

        /// <summary>
        /// Obsolete. Use the LoadMesh method for reconstructing a mesh object to use.
        /// </summary>
        void DoNotUse_LoadMesh_10();
    }
}
