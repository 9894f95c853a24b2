/*
 * Declares the COM contract through which managed code reads and changes the state of an
 * interactive routing process: its board, net and layers, track and via sizing, route modes, gloss
 * and hugging settings, and the rules and differential pair it routes against. The CLR builds this
 * interface's vtable only from the members declared in it, in declaration order after the three
 * IUnknown slots. The native object must therefore expose its methods in exactly this order.
 * Members marked new repeat names from a base interface, and calls made through this type go to
 * the slots declared here.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using RT_InteractiveProcess;
using RT_Design;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The GUID is the interface ID that a cast from a COM object to this type queries for, so
    /// changing it makes such casts fail. InterfaceIsIUnknown means there is no IDispatch part, and
    /// every call binds by vtable slot rather than by name.
    /// </summary>
    [Guid("B52BE2E5-F20C-4E12-9AA8-E2EEC4FA1EFB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_InteractiveRoutingProcess : IPCB_CustomInteractiveRoutingProcess, IPCB_InteractiveProcess, RT_InteractiveProcess.IInteractiveProcess
    {
        /// <summary>
        /// Being first, this takes the slot right after QueryInterface, AddRef and Release. Moving,
        /// adding or dropping any declaration below shifts every later slot and sends calls to the
        /// wrong native method.
        /// </summary>
        new TInteractiveProcessId GetState_ProcessId();
        void BeginUpdate();
        void EndUpdate();
        /// <summary>
        /// The board comes back as an interface pointer, which the runtime wraps in a managed
        /// proxy; a null pointer arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        /// <summary>
        /// Every bool here is marked I1 so it crosses as a single byte, zero for false and nonzero
        /// for true. Without the attribute the default four-byte BOOL layout would be used, and the
        /// two sides would disagree on the value's size.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowViaPushing();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AutoRemoveAntennas();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AutoRemoveLoops();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AutoTerminateRouting();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CornerRounding();
        TV7_Layer GetState_CurrentLayer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayClearanceBounds();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FollowMouseTrail();
        TGlossEffort GetState_GlossEffort();
        int GetState_HoleSize();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetState_Net();
        TV7_Layer GetState_NextLayer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PickupWidthFromExistingRoutes();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PinSwapping();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetState_ReduceClearanceDisplayArea();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RestrictTo9045();
        TAdvancedRouteMode GetState_RouteMode();
        /// <summary>
        /// The enabled flag is asked for one route mode at a time: the argument picks the mode, and
        /// SetState_RouteModeEnabled takes the same mode followed by the new value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RouteModeEnabled(TAdvancedRouteMode argMode);
        TRoutingCornerStyle GetState_RoutingCornerStyle();
        TCoordPoint GetState_RoutingPoint();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_RoutingViaStyleRule GetState_RoutingViaStyleRule();
        TRoutingWidthMode GetState_RoutingWidthMode();
        int GetState_SubnetJumperLength();
        int GetState_ViaDiameter();
        int GetState_ViaLayerPair();
        new TRoutingWidthMode GetState_ViaSizeMode();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaTemplate GetState_ViaTemplate();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ViaTemplateChanged();
        int GetState_Width();
        TRoutingWidthMode NextRoutingWidthMode();
        new int NextViaLayerPair();
        TRoutingWidthMode NextViaSizeMode();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaTemplate NextViaTemplate();
        void SetState_AllowViaPushing([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_AutoRemoveAntennas([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_AutoRemoveLoops([MarshalAs(UnmanagedType.I1)] bool argValue);
        new void SetState_AutoTerminateRouting([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_CornerRounding([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// [In] only restates the default direction for an argument passed by value, so it changes
        /// nothing in how the layer value is marshalled.
        /// </summary>
        new void SetState_CurrentLayer([In] TV7_Layer argValue);
        void SetState_DisplayClearanceBounds([MarshalAs(UnmanagedType.I1)] bool argValue);
        new void SetState_FollowMouseTrail([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_GlossEffort(TGlossEffort argValue);
        new void SetState_HoleSize(int argValue);
        void SetState_Net([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        new void SetState_NextLayer(TV7_Layer argValue);
        new void SetState_InternalNextLayer(TV7_Layer argValue);
        new void SetState_PickupWidthFromExistingRoutes([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_PinSwapping([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ReduceClearanceDisplayArea([MarshalAs(UnmanagedType.I1)] bool argValue);
        new void SetState_RestrictTo9045([MarshalAs(UnmanagedType.I1)] bool argValue);
        new void SetState_RouteMode(TAdvancedRouteMode argValue);
        new void SetState_RouteModeEnabled(TAdvancedRouteMode argMode, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_RoutingCornerStyle(TRoutingCornerStyle argValue);
        void SetState_RoutingPoint(TCoordPoint argValue);
        new void SetState_RoutingWidthMode(TRoutingWidthMode argValue);
        new void SetState_SubnetJumperLength(int argValue);
        new void SetState_ViaDiameter(int argValue);
        new void SetState_ViaLayerPair(int argValue);
        new void SetState_ViaSizeMode(TRoutingWidthMode argValue);
        void SetState_ViaTemplate([In] [MarshalAs(UnmanagedType.Interface)] IPCB_PadViaTemplate argValue);
        void SetState_Width(int argValue);
        void EditRoutingViaStyleRule();
        TRoutingWidthMode GetTrackWidthMode([In] [MarshalAs(UnmanagedType.I1)] bool argCheckPickupTrackWidth);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ViaCombinationManagerInterface GetState_ViaCombinationManager();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FollowMode();
        int GetState_PadEntryStability();
        void SetState_PadEntryStability(int argNewValue);
        THuggingStyle GetState_HuggingStyle();
        void SetState_HuggingStyle(THuggingStyle argNewValue);
        /// <summary>
        /// Miter size and minimum arc size cross as plain eight-byte doubles, which need no
        /// marshalling attribute.
        /// </summary>
        double GetState_MiterSize();
        void SetState_MiterSize(double argNewValue);
        double GetState_MinimumArcSize();
        void SetState_MinimumArcSize(double argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_NetList GetState_NetList();
        TGlossEffort GetState_NeighborGlossEffort();
        void SetState_NeighborGlossEffort(TGlossEffort argNewValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LegacyRouter();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_RoutingOptionsPage GetRoutingOptions();

        new double GetState_Impedance();
        /// <summary>
        /// The error text comes back through an out BSTR: the native side allocates it, and the
        /// marshaler copies it into a managed string and frees the BSTR, so callers have nothing to
        /// release.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ProjectAvailableForPinSwap([MarshalAs(UnmanagedType.BStr)] out string argErrorMessage);
        void EditMaxMinWidthRule();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MaxMinWidthConstraint GetState_WidthRule();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowLengthGauge();
        void SetState_ShowLengthGauge([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Both the rule and the pair come back as interface pointers, so each call yields a
        /// managed proxy or null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DifferentialPairsRoutingRule GetState_DiffPairRule();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DifferentialPair GetState_DifferentialPair();
    }
}
