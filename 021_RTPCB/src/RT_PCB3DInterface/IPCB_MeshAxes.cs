/*
 * Declares an IUnknown-based COM interface holding a settable number of axes. Each axis is
 * addressed by argAxisIndex and defined by two points, (X1, Y1, Z1) and (X2, Y2, Z2).
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DInterface
{
    [ComVisible(true), Guid("A77FA19C-2DD7-44CD-84D8-9A376B795025"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MeshAxes
    {
        int GetState_AxisCount();
        float GetState_AxisX1(int argAxisIndex);
        float GetState_AxisY1(int argAxisIndex);
        float GetState_AxisZ1(int argAxisIndex);
        float GetState_AxisX2(int argAxisIndex);
        float GetState_AxisY2(int argAxisIndex);
        float GetState_AxisZ2(int argAxisIndex);
        void SetState_AxisCount(int argValue);
        void SetState_AxisX1(int argAxisIndex, float argValue);
        void SetState_AxisY1(int argAxisIndex, float argValue);
        void SetState_AxisZ1(int argAxisIndex, float argValue);
        void SetState_AxisX2(int argAxisIndex, float argValue);
        void SetState_AxisY2(int argAxisIndex, float argValue);
        void SetState_AxisZ2(int argAxisIndex, float argValue);
        /// <summary>
        /// Writes both points of one axis in a single call; the setters above each change only one
        /// coordinate.
        /// </summary>
        void SetAxis(int argAxisIndex, float argX1, float argY1, float argZ1, float argX2, float argY2, float argZ2);
    }
}
