/*
 * Declares a one-method COM callback that receives a hover event as a raw pointer to the graphical
 * object, not as a marshalled interface.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("444FE9FF-4436-40AB-9995-65455516E6E8")]
    public interface IPCB_GOMouseHoverHandler
    {
        void HandleMouseHoverEvent(IntPtr argGraphicalObject);
    }
}
