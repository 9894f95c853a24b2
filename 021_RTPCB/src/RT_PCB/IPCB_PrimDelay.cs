/*
 * Declares an IUnknown-based COM interface that reads and writes a double propagation delay and
 * reports, as a one-byte bool, whether editing is allowed.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4F8677A0-254A-4DBC-A628-2FE9390ABFE8")]
    public interface IPCB_PrimDelay
    {
        double GetState_PropagationDelay();
        void SetState_PropagationDelay([In] double argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanEdit();

    }
}
