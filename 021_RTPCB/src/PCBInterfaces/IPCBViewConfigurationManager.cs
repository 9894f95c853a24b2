/*
 * COM interface that manages named view configurations. The current view of a board can be saved
 * under a name, and saved configurations can be listed, read by index, removed by index or checked
 * for whether they can be edited.
 */
using System;
using System.Runtime.InteropServices;
using RT_PCB;

namespace PCBInterfaces
{
    [Guid("96BB2943-6231-420B-8C1B-F8AA4424A64F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCBViewConfigurationManager
    {
        /// <summary>
        /// Returns every configuration in one BSTR, while GetState_ViewConfigurationCount together
        /// with GetState_ViewConfiguration(index) reads them one at a time.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ViewConfigurations();
        void SaveCurrentViewConfiguration([MarshalAs(UnmanagedType.Interface), In] IPCB_Board2 argBoard, [MarshalAs(UnmanagedType.BStr), In] string argName);
        void RemoveViewConfiguration(int argIndex);

        /// <summary>
        /// Editability is checked per index and returned as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanEditConfiguration(int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastSelectedConfiguration();
        int GetState_ViewConfigurationCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ViewConfiguration(int argIndex);
    }
}
