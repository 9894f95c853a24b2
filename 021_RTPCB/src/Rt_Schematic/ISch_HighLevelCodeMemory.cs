/*
 * Declares the COM contract for a high-level-code memory: name, address width, data width, Mau,
 * size, offset, reserved flag, type, interface, bus mode and scope. It derives only from IUnknown,
 * so its slots are these members in order, with all setters first and then all getters.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_Schematic
{
    [ComVisible(true)]
    [Guid("809AB377-E98D-40D0-9D76-E6D0A047C202")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_HighLevelCodeMemory
    {
        void SetState_Name([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_AddressWidth(int argValue);

        void SetState_DataWidth(int argValue);

        void SetState_Mau(int argValue);

        /// <summary>
        /// Size and Offset are carried as strings, not numbers, so callers pass and receive text.
        /// </summary>
        void SetState_Size([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_Offset([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_IsReserved([MarshalAs(UnmanagedType.I1)]bool argValue);

        /// <summary>
        /// Type and Interface both take TMemoryInterfaceType but are separate properties with their
        /// own slots.
        /// </summary>
        void SetState_Type(TMemoryInterfaceType argValue);

        void SetState_Interface(TMemoryInterfaceType argValue);

        void SetState_BusMode([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_Scope(THighLevelCodeScope argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();

        int GetState_AddressWidth();

        int GetState_DataWidth();

        int GetState_Mau();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Size();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Offset();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsReserved();

        TMemoryInterfaceType GetState_Type();

        TMemoryInterfaceType GetState_Interface();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_BusMode();

        THighLevelCodeScope GetState_Scope();
    }
}
