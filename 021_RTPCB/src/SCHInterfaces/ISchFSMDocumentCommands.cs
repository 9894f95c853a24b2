/*
 * Declares four parameterless void methods on an IUnknown-based COM interface; their numeric
 * suffixes run 0 to 3 in declaration order.
 */
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A3217650-4BB3-4673-8AE7-D3B366FE2A7D")]
    public interface ISchFSMDocumentCommands
    {
        void DoNotUse_PlaceState_0();
        void DoNotUse_PlaceTransition_1();
        void DoNotUse_GetState_PlaceState_2();
        void DoNotUse_GetState_PlaceTransiotion_3();
    }
}
