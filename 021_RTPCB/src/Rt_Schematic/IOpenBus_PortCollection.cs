/*
 * Declares a COM-visible, IUnknown-based interface that exposes open bus ports by index, with
 * GetCount giving the count, and lets a caller set a port's index within its section.
 */
namespace Rt_Schematic {
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_Workspace;


[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Guid("91F5BDFF-BD37-45AA-9000-8ED96902A4D6")]
[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
public interface IOpenBus_PortCollection
{
    int GetCount();

    [return: MarshalAs(UnmanagedType.Interface)]
    IOpenBus_Port GetPortsSch(int argIndex);

    void SetPortIndexInSection([In, MarshalAs(UnmanagedType.Interface)] IOpenBus_Port argPort, int argIndex);

}
}
