/*
 * Declares the COM vtable for an ordered list of drill-table columns. It offers a count and
 * indexed lookup, adding a column of a given type, removing one, and moving a column up or down,
 * with queries that report whether each move is allowed.
 */
namespace PCBInterfaces
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), Guid("7F41C479-0F0D-4097-BD2D-5E5EFF68080F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_DrillTableColumns
    {
        int GetState_Count();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DrillTableColumn GetState_Item(int argIndex);
        /// <summary>
        /// Add returns the new column as an interface pointer, so callers can set its state
        /// straight away.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DrillTableColumn Add(RT_PCB.TDrillTableColumnType argColumnType);
        void Remove([MarshalAs(UnmanagedType.Interface)] IPCB_DrillTableColumn argColumn);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanMoveUp([MarshalAs(UnmanagedType.Interface)] IPCB_DrillTableColumn argColumn);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanMoveDown([MarshalAs(UnmanagedType.Interface)] IPCB_DrillTableColumn argColumn);
        void MoveUp([MarshalAs(UnmanagedType.Interface)] IPCB_DrillTableColumn argColumn);
        void MoveDown([MarshalAs(UnmanagedType.Interface)] IPCB_DrillTableColumn argColumn);
        int IndexOf([MarshalAs(UnmanagedType.Interface)] IPCB_DrillTableColumn argColumn);
    }
}
