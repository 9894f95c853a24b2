/*
 * Declares the COM vtable for one drill-table column: its caption, type, visibility, sort
 * settings, alignment and widths, each read and written through its own call.
 */
namespace PCBInterfaces
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), Guid("1821E2FE-510F-4759-AB5A-04E5CE56C198"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_DrillTableColumn
    {
        /// <summary>
        /// Here the caption is an explicit BSTR in both directions, and on the setter [In] keeps it
        /// input only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Caption();
        /// <summary>
        /// Of the GetState values, only ColumnIndex lacks a setter in this interface.
        /// </summary>
        int GetState_ColumnIndex();
        RT_PCB.TDrillTableColumnType GetState_ColumnType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Visible();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Sorted();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SortAsc();
        int GetState_SortIndex();
        RT_PCB.TTextAlignment GetState_TextAlignment();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Autosize();
        int GetState_MinWidth();
        int GetState_Width();
        void SetState_Caption([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ColumnType(RT_PCB.TDrillTableColumnType argValue);
        void SetState_Visible([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_Sorted([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SortAsc([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SortIndex(int argValue);
        void SetState_TextAlignment(RT_PCB.TTextAlignment argValue);
        void SetState_Autosize([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_MinWidth(int argValue);
        void SetState_Width(int argValue);
        /// <summary>
        /// The address is an IntPtr that the runtime does not track, so it holds only while the
        /// column object stays alive.
        /// </summary>
        IntPtr I_ObjectAddress();
        [return: MarshalAs(UnmanagedType.I1)]
        bool ColumnAssigned();
    }
}
