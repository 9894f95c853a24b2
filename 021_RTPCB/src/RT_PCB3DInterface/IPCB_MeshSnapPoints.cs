/*
 * Declares an IUnknown-based COM interface for snap points: a settable count and per-position X, Y
 * and Z readers, with no coordinate setters.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DInterface
{
    [Guid("6315EBA0-6133-4028-8168-5AC425C232F6"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MeshSnapPoints
    {
        int GetState_SnappointCount();
        void SetState_SnappointCount(int argValue);
        float GetState_SnapPointX(int argPos);
        float GetState_SnapPointY(int argPos);
        float GetState_SnapPointZ(int argPos);
    }
}
