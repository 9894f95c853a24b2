/*
 * Reads and writes a sheet's position, size, show flag and lock flag, as 4-byte ints and one-byte
 * bools. All getters are declared before all setters, which fixes the vtable order.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("03F3B7A6-9209-469D-91E5-F5334623DD08")]
    public interface IPCB_Sheet
    {
        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_SheetX();
        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_SheetY();
        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_SheetWidth();
        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_SheetHeight();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowSheet();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LockSheet();
        void SetState_SheetX([MarshalAs(UnmanagedType.I4), In] int argValue);
        void SetState_SheetY([MarshalAs(UnmanagedType.I4), In] int argValue);
        void SetState_SheetWidth([MarshalAs(UnmanagedType.I4), In] int argValue);
        void SetState_SheetHeight([MarshalAs(UnmanagedType.I4), In] int argValue);
        void SetState_ShowSheet([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_LockSheet([MarshalAs(UnmanagedType.I1), In] bool argValue);
        /// <summary>
        /// Returns a raw native pointer as an IntPtr with no marshaling; the runtime neither owns
        /// nor checks what it points to.
        /// </summary>
        IntPtr I_ObjectAddress();
        void UpdateSheetPosition();
    }
}
