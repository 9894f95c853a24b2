/*
 * Declares the COM contract for a native interactive sliding-routing process. It provides paired
 * getters and setters for routing options such as miter size, pad entry, gloss effort, hugging
 * style, vertex action and display switches. It also gives read access to the routed net, its
 * length and delay, its width, via-style and matched-length rules, and calls that open those rules
 * for editing. Calls reach the native object through the vtable in declaration order, so the
 * member order must not change.
 */
using System;
using System.Runtime.InteropServices;
using RT_InteractiveProcess;

namespace RT_PCB {
    // ==========================================================
    //  IPCB_SlidingRoutingProcess 인터페이스 정의
    // ==========================================================
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("78855205-FEB0-4A9D-A706-2D523DFA6F91")]
    public interface IPCB_SlidingRoutingProcess : IPCB_InteractiveProcess, IInteractiveProcess {
        /// <summary>
        /// The new keyword hides the base interface's GetState_ProcessId, so this interface gets
        /// its own first vtable slot for it. Removing the keyword would keep the slot but produce a
        /// compiler warning.
        /// </summary>
        new TInteractiveProcessId GetState_ProcessId();

        void BeginUpdate();
        void EndUpdate();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        /// <summary>
        /// Miter size and minimum arc size cross as 8-byte doubles, while pad entry stability is a
        /// 32-bit int.
        /// </summary>
        double GetState_MiterSize();
        void SetState_MiterSize(double argNewValue);
        int GetState_PadEntryStability();
        void SetState_PadEntryStability(int argNewValue);

        /// <summary>
        /// Each bool flag here is marshaled as one byte, matching the I1 convention used
        /// throughout.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowLengthGauge();
        void SetState_ShowLengthGauge([MarshalAs(UnmanagedType.I1)] bool argNewValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ReduceClearanceDisplayArea();
        void SetState_ReduceClearanceDisplayArea([MarshalAs(UnmanagedType.I1)] bool argNewValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayClearanceBoundaries();
        void SetState_DisplayClearanceBoundaries([MarshalAs(UnmanagedType.I1)] bool argNewValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowViaPusing();
        void SetState_AllowViaPusing([MarshalAs(UnmanagedType.I1)] bool argNewValue);
        TGlossEffort GetState_GlossEffort();
        void SetState_GlossEffort(TGlossEffort argNewValue);

        THuggingStyle GetState_HuggingStyle();
        void SetState_HuggingStyle(THuggingStyle argNewValue);

        TAdvancedRouteMode GetState_Sliding();
        void SetState_Sliding(TAdvancedRouteMode argNewValue);

        TVertexAction GetState_VertexAction();
        void SetState_VertexAction(TVertexAction argNewValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetState_Net();
        /// <summary>
        /// long maps to a 64-bit integer on both sides, unlike the int getters elsewhere here, and
        /// the delay comes back as an 8-byte double.
        /// </summary>
        long GetState_NetLength();
        double GetState_NetDelay();

        double GetState_MinimumArcSize();
        void SetState_MinimumArcSize(double argNewValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSingleNet();
        void SetState_IsSingleNet([MarshalAs(UnmanagedType.I1)] bool argNewValue);

        /// <summary>
        /// The three rule getters return interface pointers to separate rule objects; the Edit
        /// calls below take no arguments and return nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MaxMinWidthConstraint GetState_WidthRule();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_RoutingViaStyleRule GetState_RoutingViaStyleRule();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MatchedNetLengthsConstraint GetState_MatchedNetLengthsRule();

        //Layer
        Basic.TV7_Layer GetState_Layer();

        void EditMaxMinWidthRule();
        void EditRoutingViaStyleRule();
        void EditMatchedNetLengthsRule();

        //Gloss neighbourhood when routing
        TGlossEffort GetState_NeighborGlossEffort();
        void SetState_NeighborGlossEffort(TGlossEffort argNewValue);

        /// <summary>
        /// The routing options page comes back as an interface pointer wrapped for managed calls,
        /// or null if the native side returns none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_RoutingOptionsPage GetRoutingOptions();
    }
}
