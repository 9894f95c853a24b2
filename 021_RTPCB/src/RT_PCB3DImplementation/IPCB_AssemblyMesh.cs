/*
 * Declares an IUnknown-based COM interface for an assembly mesh that repeats every
 * IPCB_3DShapeCollection member before its own two DoNotUse slots. COM interop builds an
 * interface's vtable only from that interface's own declared members, in order. The repeated block
 * must therefore stay identical to the base and ahead of the extra entries.
 */
using System.Runtime.InteropServices;
using RT_PCB3DInterface;
namespace RT_PCB3DImplementation
{
    [Guid("D665B83B-F410-4C8D-9330-C4A40E1A6EED"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_AssemblyMesh : IPCB_3DShapeCollection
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
        void DoNotUse_AssemblyTree_0();
        void DoNotUse_Replicate_1();
    }
}
