/*
 * Declares a COM-visible, IUnknown-based interface through which native code calls into this
 * assembly. One method runs the simulation model editor for a schematic implementation and
 * component in a given edit context. The other initializes a simulation implementation. Both
 * return booleans marshaled as one byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using Rt_Schematic;
using RT_IntegratedLibrary;
using SimModel.Models;

namespace SimModel
{
    [ComVisible(true)]
    [Guid("DC388BBE-05B1-46CE-B2A8-27569B2215BC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICallback
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool RunSimModelEditor([MarshalAs(UnmanagedType.Interface)] ISch_Implementation implementation,
                               [MarshalAs(UnmanagedType.Interface)] ISch_Component component, TModelEditContext context);

        [return: MarshalAs(UnmanagedType.I1)]
        bool InitSimImplementation([MarshalAs(UnmanagedType.Interface)] ISch_Implementation implementation,
                                   [MarshalAs(UnmanagedType.Interface)] ISch_Component component);

    }
}
