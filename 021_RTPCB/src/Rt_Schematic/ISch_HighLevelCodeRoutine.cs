/*
 * Declares the COM contract for a high-level-code routine. It covers interface mode, name, scope,
 * no-wait and link settings, and pipeline options, each with a setter and a getter. It also
 * provides access to its entry list and a generated declaration string. As an IUnknown interface,
 * its vtable is exactly this member order, so new members go at the end.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_Schematic
{
    [ComVisible(true)]
    [Guid("52FF14CB-146D-4161-8342-A82A042BC336")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_HighLevelCodeRoutine
    {
        void SetState_InterfaceMode(THighLevelCodeInterfaceMode argValue);

        void SetState_RoutineName([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_Scope(THighLevelCodeScope argValue);

        void SetState_NoWait([MarshalAs(UnmanagedType.I1)]bool argValue);

        void SetState_IsLinked([MarshalAs(UnmanagedType.I1)]bool argValue);

        void SetState_LinkTarget([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_Pipelined([MarshalAs(UnmanagedType.I1)]bool argValue);

        void SetState_AllowStalls([MarshalAs(UnmanagedType.I1)]bool argValue);

        /// <summary>
        /// Pipeline latency and II are exchanged as strings rather than integers, so callers pass
        /// and receive text.
        /// </summary>
        void SetState_PipelineLatency([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_PipelineII([MarshalAs(UnmanagedType.BStr)]string argValue);

        THighLevelCodeInterfaceMode GetState_InterfaceMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_RoutineName();

        THighLevelCodeScope GetState_Scope();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_NoWait();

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
        /// Returns the entries as an IInterfaceList interface pointer; its items need casting to a
        /// concrete interface before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetEntries();

        /// <summary>
        /// The one-byte flag chooses whether qualifiers are included in the returned declaration
        /// text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DeclarationString([MarshalAs(UnmanagedType.I1)]bool argWithQualifiers);
    }
}
