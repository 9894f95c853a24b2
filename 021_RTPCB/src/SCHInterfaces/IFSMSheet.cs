/*
 * Declares a small IUnknown-based COM interface for a sheet. It reads the default state and the
 * reset and clock port IDs as BSTR strings, sets the default state ID, and offers three
 * argument-less maintenance calls whose vtable slots follow declaration order.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace SCHInterfaces
{
    [Guid("097F23D2-301A-4E15-8CB5-5FB84AEB1010"),InterfaceType(ComInterfaceType.InterfaceIsIUnknown),ComVisible(true)]
    public interface IFSMSheet
    {
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_DefaultStateID();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_PortID_Reset();
        [return: MarshalAs(UnmanagedType.BStr)] String GetState_PortID_Clock();
        void SetState_DefaultStateID([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void FixupDefaultState();
        void HidePorts();
        void UpdateAfterLoad();
    };
}
