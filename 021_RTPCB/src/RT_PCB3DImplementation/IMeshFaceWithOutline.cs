/*
 * Declares an IUnknown-based COM interface whose eight parameterless DoNotUse entries fill its
 * first eight slots after IUnknown. COM binds these slots by declaration order, not by name.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DImplementation
{
    [Guid("BC90F687-ECD7-44CD-8496-58788B7C9F96"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMeshFaceWithOutline
    {
        void DoNotUse_OutlineCount_0();
        void DoNotUse_GetOutline_1();
        void DoNotUse_PlaneParameterToPoint_2();
        void DoNotUse_GetPlaneData_3();
        void DoNotUse_Replicate_4();
        void DoNotUse_Transform_5();
        void DoNotUse_SaveToStream_6();
        void DoNotUse_IsOutlineCircle_7();
    }
}
