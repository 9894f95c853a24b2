/*
 * Holds breakpoints behind a COM interface with count-and-index access plus add, update and remove
 * calls keyed by module and line.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ScriptingSystem {
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B696135F-1318-4003-BB6E-B872E31302A5")]
    [ComVisible(true)]
    public interface IBreakPointList {
        int GetCount();

        /// <summary>
        /// Items come back as plain object marshalled as an interface pointer, so callers cast to
        /// the interface they need.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object GetItems(int argIndex);

        // Members the script editor's panels call.
        void AddBreakPoint([MarshalAs(UnmanagedType.BStr)] string argModuleName, int argLine, [MarshalAs(UnmanagedType.BStr)] string argCondition, [MarshalAs(UnmanagedType.I1)] bool argEnabled);
        /// <summary>
        /// Update takes the same four values as add, with module name and line identifying the
        /// breakpoint.
        /// </summary>
        void UpdateBreakPoint([MarshalAs(UnmanagedType.BStr)] string argModuleName, int argLine, [MarshalAs(UnmanagedType.BStr)] string argCondition, [MarshalAs(UnmanagedType.I1)] bool argEnabled);
        /// <summary>
        /// Removal needs only module name and line, the pair that keys a breakpoint here.
        /// </summary>
        void RemoveBreakPoint([MarshalAs(UnmanagedType.BStr)] string argModuleName, int argLine);
    }
}
