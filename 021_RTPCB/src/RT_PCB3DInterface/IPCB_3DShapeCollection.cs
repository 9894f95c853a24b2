/*
 * Declares an IUnknown-based COM interface for a shape collection. It offers counts per primitive
 * kind, a total Count, mesh lookup by position, AddMesh returning a mesh, copying into another
 * collection, and bounds given as minimum and maximum X, Y and Z through six out parameters.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DInterface
{
    [Guid("75CBFF06-354B-4CEA-AA1D-9355AC7843B1"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_3DShapeCollection
    {
        int GetState_MeshCount();
        int GetState_ExtrudedCount();
        int GetState_CylinderCount();
        int GetState_SphereCount();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPCB_3DShapeCollection argOther);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DSimpleMesh GetState_MeshByPosition(int argPos);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DSimpleMesh AddMesh();
        int Count();
        void GetBounds(out float argMinX, out float argMinY, out float argMinZ, out float argMaxX, out float argMaxY, out float argMaxZ);
    }
}
