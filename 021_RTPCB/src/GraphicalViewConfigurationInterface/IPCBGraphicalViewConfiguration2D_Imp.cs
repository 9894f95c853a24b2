/*
 * Declares an IUnknown-based COM interface whose single placeholder member only reserves its first
 * vtable slot.
 */
using System;
using System.Runtime.InteropServices;

namespace GraphicalViewConfigurationInterface
{
    [Guid("9E42FF22-D039-423B-AE35-7B2A6112DE36")]
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCBGraphicalViewConfiguration2D_Imp
    {
        void DoNotUse_GetObject_0();// HACK
    }
}
