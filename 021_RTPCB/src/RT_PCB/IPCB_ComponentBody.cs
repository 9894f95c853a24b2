using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// A 3D body of the PCB: a region with a model (or an extruded, cylinder or sphere shape),
    /// owned by a component or standing free. Members are those the parts call.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ComponentBody : IPCB_Region
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Component GetState_Component();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Model GetModel();
        TBoardSide GetBodyProjection();
        uint GetBodyColor3D();
        float GetBodyOpacity3D();
        [return: MarshalAs(UnmanagedType.I1)]
        bool SaveModelToFile([MarshalAs(UnmanagedType.BStr)] string argFullPath);
    }
}
