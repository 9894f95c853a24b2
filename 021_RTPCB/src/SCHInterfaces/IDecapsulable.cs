/*
 * Declares an IUnknown-based COM interface whose one slot returns a pointer-sized IntPtr, four
 * bytes in 32-bit processes and eight in 64-bit ones.
 */
#pragma warning disable 1591

namespace SCHInterfaces
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("1AE90381-86AD-452F-A3ED-9FF207A66A0C")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDecapsulable
    {    
        System.IntPtr I_ObjectAddress();
    }
}
