/*
 * Declares the COM contract for one aggregate union item: its name, order, bounding rectangle,
 * layer set, net, union index, member group and union primitive, and a validity flag. Primitives
 * can be added to it one at a time or copied out to an interface list. Name and validity are the
 * only state with setters.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UnionPCBPanelUtils
{
    [Guid("C8AAB391-55ED-4C84-80B5-5B5DBED70112")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IAggregateUnionItem
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        int GetState_Order();
        Basic.TCoordRect GetState_BoundingRectangle();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_LayerSet GetState_LayerSet();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Net2 GetState_Net();
        /// <summary>
        /// Holds its slot, so UnionIndex and every member after it keep their vtable offsets.
        /// </summary>
        void DoNotUse_GetState_UnionTypeId_5();
        int GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.Interface)]
        PCBInterfaces.IPCB_Group2 GetState_Items();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive GetState_SmartUnionPrimitive();
        /// <summary>
        /// Marshalled as a one-byte boolean rather than the four-byte COM default; the same holds
        /// for SetState_Valid.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Valid();
        void AddPrimitive([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
        /// <summary>
        /// Copies into a list that the caller supplies and passes as an interface pointer.
        /// </summary>
        void CopyPrimitivesToInterfaceList([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argDestInterfaceList);
        void SetState_Name([In][MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Valid([In][MarshalAs(UnmanagedType.I1)] bool argValue);
    }}
