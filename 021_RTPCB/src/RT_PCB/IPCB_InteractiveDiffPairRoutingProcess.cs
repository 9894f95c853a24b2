/*
 * Declares the COM contract for an interactive differential-pair routing process, whose settings
 * are read and changed through paired GetState_ and SetState_ members, with a few Next*, Edit* and
 * query calls beside them. Because the interface is IUnknown-based, declaration order fixes each
 * member's vtable slot, so the IPCB_InteractiveProcess members are declared again first, in that
 * interface's order. Adding, removing or reordering any member here shifts every later slot, and
 * calls across the boundary then land on the wrong method.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
   /// <summary>
   /// The Guid is the interface identifier that QueryInterface matches on. InterfaceIsIUnknown
   /// places these members straight after the three IUnknown slots, with no IDispatch. Neither
   /// attribute can change unless the other side changes with it.
   /// </summary>
   [ComVisible(true)]
   [Guid("44F1F1CC-C349-4709-BCB7-2BC3DD2B3538")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_InteractiveDiffPairRoutingProcess : IPCB_CustomInteractiveRoutingProcess, IPCB_InteractiveProcess, RT_InteractiveProcess.IInteractiveProcess
   {
      // Methods:
      RT_InteractiveProcess.TInteractiveProcessId GetState_ProcessId();
      void BeginUpdate();
      void EndUpdate();

      /// <summary>
      /// Interface marshalling hands the board across as a COM interface reference, not as a raw
      /// address or a variant.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_Board GetState_Board();

      /// <summary>
      /// Every bool here carries I1, so it crosses as one byte with true as 1 and false as 0.
      /// Without it, interop would use a two-byte VARIANT_BOOL with true as -1, and the two sides
      /// would misread each other.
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

      Basic.TV7_Layer GetState_CurrentLayer();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_DisplayClearanceBounds();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_FollowMouseTrail();

      TGlossEffort GetState_GlossEffort();

      /// <summary>
      /// Integer sizes cross as explicit 32-bit values, the same width interop would pick for int
      /// by default.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_HoleSize();

      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_Net GetState_Net();

      Basic.TV7_Layer GetState_NextLayer();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_PickupWidthFromExistingRoutes();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_PinSwapping();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_ReduceClearanceDisplayArea();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_RestrictTo9045();

      TAdvancedRouteMode GetState_RouteMode();

      /// <summary>
      /// Unlike GetState_RouteMode, which returns a single mode, this takes the mode to ask about,
      /// and SetState_RouteModeEnabled writes the same per-mode flag.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_RouteModeEnabled(TAdvancedRouteMode argMode);

      TRoutingCornerStyle GetState_RoutingCornerStyle();

      TCoordPoint GetState_RoutingPoint();

      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_RoutingViaStyleRule GetState_RoutingViaStyleRule();

      TRoutingWidthMode GetState_RoutingWidthMode();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_SubnetJumperLength();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_ViaDiameter();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_ViaLayerPair();

      TRoutingWidthMode GetState_ViaSizeMode();

      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_PadViaTemplate GetState_ViaTemplate();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_ViaTemplateChanged();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_Width();

      /// <summary>
      /// The Next* members take no input and return the same type as their matching getter;
      /// NextViaLayerPair returns a plain int, like GetState_ViaLayerPair.
      /// </summary>
      TRoutingWidthMode NextRoutingWidthMode();

      int NextViaLayerPair();

      TRoutingWidthMode NextViaSizeMode();

      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_PadViaTemplate NextViaTemplate();
      void SetState_AllowViaPushing([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_AutoRemoveAntennas([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_AutoRemoveLoops([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_AutoTerminateRouting([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_CornerRounding([MarshalAs(UnmanagedType.I1)] bool argValue);

      void SetState_CurrentLayer([In] Basic.TV7_Layer argValue);
      void SetState_DisplayClearanceBounds([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_FollowMouseTrail([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_GlossEffort(TGlossEffort argValue);
      void SetState_HoleSize([MarshalAs(UnmanagedType.I4)] int argValue);

      void SetState_Net([In, MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

      void SetState_NextLayer(Basic.TV7_Layer argValue);

      /// <summary>
      /// SetState_InternalNextLayer has no getter in this interface and holds its own slot right
      /// after SetState_NextLayer.
      /// </summary>
      void SetState_InternalNextLayer(Basic.TV7_Layer argValue);
      void SetState_PickupWidthFromExistingRoutes([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_PinSwapping([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_ReduceClearanceDisplayArea([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_RestrictTo9045([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_RouteMode(TAdvancedRouteMode argValue);
      void SetState_RouteModeEnabled(TAdvancedRouteMode argMode, [MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_RoutingCornerStyle(TRoutingCornerStyle argValue);
      void SetState_RoutingPoint(TCoordPoint argValue);
      void SetState_RoutingWidthMode(TRoutingWidthMode argValue);
      void SetState_SubnetJumperLength([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_ViaDiameter([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_ViaLayerPair([MarshalAs(UnmanagedType.I4)] int argValue);
      void SetState_ViaSizeMode(TRoutingWidthMode argValue);

      void SetState_ViaTemplate([In, MarshalAs(UnmanagedType.Interface)] IPCB_PadViaTemplate argValue);
      void SetState_Width([MarshalAs(UnmanagedType.I4)] int argValue);

      void EditRoutingViaStyleRule();

      TRoutingWidthMode GetTrackWidthMode([In, MarshalAs(UnmanagedType.I1)] bool argCheckPickupTrackWidth);
      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_ViaCombinationManagerInterface GetState_ViaCombinationManager();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_FollowMode();

      int GetState_PadEntryStability();
      void SetState_PadEntryStability(int argNewValue);

      THuggingStyle GetState_HuggingStyle();
      void SetState_HuggingStyle(THuggingStyle argNewValue);
      /// <summary>
      /// Miter and minimum arc sizes are doubles and cross as 8-byte floating values, unlike the
      /// 32-bit integer sizes above.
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

      /// <summary>
      /// From here on the members are specific to differential pairs. Up to GetRoutingOptions, the
      /// slot layout matches IPCB_InteractiveMultiRoutingProcess member for member.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_DifferentialPair GetState_DifferentialPair();

      TRoutingDiffPairGapMode GetState_GapMode();

      TRoutingDiffPairGapMode NextGapMode();
      void SetState_GapMode(TRoutingDiffPairGapMode argValue);

      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_DifferentialPairsRoutingRule GetState_DiffPairRule();

      /// <summary>
      /// The setter comes before its getter here, and that order is part of the slot layout, so it
      /// cannot be tidied into getter-first form.
      /// </summary>
      void SetState_ShowLengthGauge([MarshalAs(UnmanagedType.I1)] bool argValue);
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_ShowLengthGauge();
      /// <summary>
      /// The message comes back as a BSTR allocated by the callee; interop turns it into a managed
      /// string and frees the native copy. The result itself crosses as a one-byte bool.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool ProjectAvailableForPinSwap([MarshalAs(UnmanagedType.BStr)] out string argErrorMessage);
   }
}
