/*
 * Exposes form designer options over COM as paired getters and setters for grid sizes and four
 * display or snap flags.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ScriptingSystem {
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A0062F22-B621-4875-9D4A-B9808EEB5855")]
    public interface IFormDesignerSettings {
        /// <summary>
        /// Grid sizes for X and Y are separate integers, so each axis is read and set
        /// independently.
        /// </summary>
        int GetGridSizeX();

        int GetGridSizeY();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSnapToGrid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowGrid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowCaptions();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowHints();

        void SetGridSizeX(int argValue);

        void SetGridSizeY(int argValue);

        /// <summary>
        /// Each boolean setter marshals its value as one byte to match the I1 getters.
        /// </summary>
        void SetSnapToGrid([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetShowGrid([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetShowCaptions([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetShowHints([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
