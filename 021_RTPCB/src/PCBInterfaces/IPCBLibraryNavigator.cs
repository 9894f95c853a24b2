/*
 * COM interface for navigating the components of a PCB library. It reports the focused component
 * and moves focus to a given component, by reference or by name, or to the first, last, next or
 * previous one. A separate set of ComponentGrid methods reads and removes grid entries.
 */
using System;
using System.Runtime.InteropServices;
using RT_PCB;

namespace PCBInterfaces
{
    [Guid("08B14180-DAB3-47D7-841B-BDAFA28FF4CD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCBLibraryNavigator
    {
        /// <summary>
        /// The address comes back as a raw IntPtr, so the marshaler hands over a plain pointer
        /// value rather than an interface reference.
        /// </summary>
        IntPtr I_ObjectAddress();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent FocusedComponent();
        void SetState_Controls();
        /// <summary>
        /// Each overload, by component or by name, gets its own vtable slot in declaration order,
        /// so their relative order here is part of the contract.
        /// </summary>
        void Navigate_OneComponentOnly([MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent);
        void Navigate_OneComponentOnly([MarshalAs(UnmanagedType.BStr)] string argComponentName);
        void Navigate_Component([MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent);
        void Navigate_Component([MarshalAs(UnmanagedType.BStr)] string argComponentName);
        void Navigate_First();
        void Navigate_Last();
        void Navigate_Next();
        void Navigate_Previous();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent ComponentGrid_GetByName([MarshalAs(UnmanagedType.BStr)] string argComponentName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent ComponentGrid_GetFirst();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent ComponentGrid_GetLast();

        /// <summary>
        /// GetNext and GetPrevious take no argument, so they step from a position held by the
        /// implementing object rather than one the caller passes in.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent ComponentGrid_GetNext();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent ComponentGrid_GetPrevious();
        void ComponentGrid_Remove([MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent);
    }
}
