/*
 * Declares the COM interface of a Cartesian placement grid, which inherits IPlacementGrid and
 * IPlacementGuide. It has getters and setters for colors, priority, name, the enabled state and
 * the component-grid flag, plus the owner board and an object address. IsDefault has a getter
 * only.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    [ComVisible(true)]
    [Guid("C1C9C246-8BB0-4333-B7E0-FD1C017263C7")]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface ICartesianGrid : IPlacementGrid, IPlacementGuide
    {
        UInt32 GetProperty_Color();
        void SetProperty_Color([In] UInt32 argValue);
        IntPtr I_ObjectAddress();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board2 GetOwnerBoard();
        UInt32 GetProperty_Priority();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProperty_NameW();
        UInt32 GetProperty_ColorLarge();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetProperty_Enabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetProperty_ComponentGrid();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetProperty_IsDefault();
        void SetProperty_Priority([In] UInt32 argValue);
        void SetProperty_NameW([In, MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetProperty_ColorLarge([In] UInt32 argValue);
        /// <summary>
        /// Booleans are marshaled as one byte (I1) in both directions, so the native side must use
        /// a single-byte bool.
        /// </summary>
        void SetProperty_Enabled([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        void SetProperty_ComponentGrid([MarshalAs(UnmanagedType.I1)] Boolean argValue);
    }
}
