/*
 * Declares two COM interfaces, one for a memory entry and one for a routine entry of schematic
 * high-level code, so that managed code can read and write their properties through a native
 * vtable. Both are IUnknown-based, so callers bind by slot position and the declared order of each
 * method is part of the contract. State moves through paired SetState_ and GetState_ calls, with
 * strings passed as BSTRs and flags as one-byte booleans. A routine also exposes an indexed list
 * of parameter entries and can be linked to another code symbol.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melnotro.Common.BridgeLib;
using Melnotro.DXP.DDALib;

namespace SCHInterfaces
{
    //=========================================================
    //  ISchHighLevelCodeMemory: Declare interface class
    //=========================================================

    [Guid("331BDABA-1B77-4711-92F0-100D432A2E78")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ISchHighLevelCodeMemory : IDecapsulable
    {
        /// <summary>
        /// Returns the native object's address as a pointer-sized value, which is 4 bytes in a
        /// 32-bit process and 8 in a 64-bit one.
        /// </summary>
        System.IntPtr I_ObjectAddress();
        void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_AddressWidth(int argValue);
        void SetState_DataWidth(int argValue);
        void SetState_Mau(int argValue);
        /// <summary>
        /// Size and Offset cross the boundary as BSTR text, not integers, so callers handle them as
        /// strings rather than numbers.
        /// </summary>
        void SetState_Size([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Offset([MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// I1 marshals the flag as a single byte. Without it, default COM marshalling would use a
        /// wider boolean type and the two sides would disagree on its width.
        /// </summary>
        void SetState_IsReserved([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_Type(Rt_Schematic.TMemoryInterfaceType argValue);
        void SetState_Interface(Rt_Schematic.TMemoryInterfaceType argValue);
        void SetState_BusMode([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Scope(Rt_Schematic.THighLevelCodeScope argValue);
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
        Rt_Schematic.TMemoryInterfaceType GetState_Type();
        Rt_Schematic.TMemoryInterfaceType GetState_Interface();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_BusMode();
        Rt_Schematic.THighLevelCodeScope GetState_Scope();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
    }


    //=========================================================
    //  ISchHighLevelCodeRoutine: Declare interface class
    //=========================================================

    [Guid("AE70C92C-9FD0-4D39-903E-D6D8986D6E02")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ISchHighLevelCodeRoutine : IDecapsulable
    {
        /// <summary>
        /// These methods have their own vtable layout, separate from the memory interface, even
        /// where the names match.
        /// </summary>
        System.IntPtr I_ObjectAddress();
        void SetState_InterfaceMode(Rt_Schematic.THighLevelCodeInterfaceMode argValue);
        void SetState_RoutineName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Scope(Rt_Schematic.THighLevelCodeScope argValue);
        void SetState_NoWait([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_WB_DataWidth(int argValue);
        void SetState_WB_Mau(int argValue);
        void SetState_WB_BusMode([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_IsLinked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_LinkTarget([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Pipelined([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_AllowStalls([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Pipeline latency and II are BSTR strings here, like Size and Offset above, not integer
        /// values.
        /// </summary>
        void SetState_PipelineLatency([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_PipelineII([MarshalAs(UnmanagedType.BStr)] string argValue);
        Rt_Schematic.THighLevelCodeInterfaceMode GetState_InterfaceMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_RoutineName();
        Rt_Schematic.THighLevelCodeScope GetState_Scope();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_NoWait();
        /// <summary>
        /// WB_AddressWidth is read-only through this interface: unlike data width, Mau and bus
        /// mode, it has no SetState_ counterpart.
        /// </summary>
        int GetState_WB_AddressWidth();
        int GetState_WB_DataWidth();
        int GetState_WB_Mau();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_WB_BusMode();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsLinked();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LinkTarget();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Pipelined();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowStalls();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PipelineLatency();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PipelineII();
        /// <summary>
        /// The entries come back as a COM interface pointer to a list interface, not as a managed
        /// collection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetEntries();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DeclarationString([MarshalAs(UnmanagedType.I1)] bool argWithQualifiers);
        void FreeParameters();
        void DeleteParameters();
        /// <summary>
        /// CountParameters, GetParameter and AddParameter make up an indexed parameter collection,
        /// where GetParameter takes a zero-or-greater int index and returns an entry interface
        /// pointer.
        /// </summary>
        int CountParameters();
        /// <summary>
        /// These two placeholders take and return nothing but must stay where they are, because
        /// removing them would shift every later method onto the wrong vtable slot.
        /// </summary>
        void DoNotUse_AddParameterValue_32();
        void DoNotUse_GetParameterValue_33();
        void AddParameter([MarshalAs(UnmanagedType.Interface)] ISchHighLevelCodeEntry argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchHighLevelCodeEntry GetParameter(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchHighLevelCodeSymbol CodeSymbol();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        void Remove();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchHighLevelCodeSymbol LinkedSymbol();
        /// <summary>
        /// UpdateLink takes a target symbol interface and reports its outcome as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool UpdateLink([MarshalAs(UnmanagedType.Interface)] ISchHighLevelCodeSymbol argTarget);
        void SetEntriesAsParams([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
