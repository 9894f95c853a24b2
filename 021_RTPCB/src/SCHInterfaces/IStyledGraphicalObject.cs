/*
 * Declares a COM interface, keyed by IUnknown, for getting and setting a style id and for fetching
 * style effect and style detail interfaces; the order of its members fixes the vtable layout.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0E215C16-4908-4433-A2C5-105462BC1F81")]
    public interface IStyledGraphicalObject
    {
        void SetState_StyleId(int argValue);
        int GetState_StyleId();
        [return: MarshalAs(UnmanagedType.Interface)] IStyleEffect GetState_StyleEffect();
        [return: MarshalAs(UnmanagedType.Interface)] IStyleDetails GetState_StyleDetails();
    }
}
