/*
 * Declares a single-method IUnknown-based COM interface that takes a graphical object and integer
 * X, Y and returns a THitTestResult.
 */
using System;
using System.Runtime.InteropServices;
namespace SCHInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E4878188-A8AD-4E76-8C76-0FF90F21A818")]
    public interface IHitTestResult
    {
        Rt_Schematic.THitTestResult GetState_HitTestResult([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGrafObject, int argX, int argY);
    }
}
