/*
 * Exposes a breakpoint over COM as read-only getters for module, line, condition and enabled flag.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ScriptingSystem {
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("1D64A7D2-48DC-4C07-AABE-433C2E3F6F0B")]
    public interface IBreakPoint {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModuleName();

        int GetLine();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCondition();

        /// <summary>
        /// I1 marshals the enabled flag as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetEnabled();
    }
}
