/*
 * A callback contract passed to Register3DChangedHandler. Its single method receives a one-byte
 * boolean flag.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [Guid("96DE0B15-607F-4326-BE4F-D682D86542AF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ComponentPainter3DChangedHandler
    {


        void Handle3DChangedEvent([MarshalAs(UnmanagedType.I1)] Boolean argValue);
}
}
