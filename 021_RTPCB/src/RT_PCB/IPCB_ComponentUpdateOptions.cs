/*
 * Declares an IUnknown-only COM interface with two overloads of a bool-returning call, one taking
 * a Basic.TPoint mouse position.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("FCF57DE9-856F-4958-8FD3-230ECC5ACD0F")]
    public interface IPCB_ComponentUpdateOptions
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Execute([In]Basic.TPoint argMousePos);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Execute();
    }
}
