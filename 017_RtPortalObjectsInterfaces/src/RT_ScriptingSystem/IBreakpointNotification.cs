/*
 * Declares a COM notification that carries an integer code and the breakpoint it concerns.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ScriptingSystem {
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8707DAAA-D6DA-4C6F-864D-E600AFD93D06")]
    public interface IBreakpointNotification : RT_ClientServerInterface.INotification {
        /// <summary>
        /// The code's meaning is defined by the sender.
        /// </summary>
        int GetCode();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBreakPoint GetBreakPoint();
    }
}
