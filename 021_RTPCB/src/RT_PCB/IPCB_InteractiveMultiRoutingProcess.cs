/*
 * Declares the COM contract for an interactive multi routing process, whose settings are read and
 * changed through paired GetState_ and SetState_ members. Up to GetRoutingOptions its slots follow
 * the same order as the differential-pair interface; after that it adds a width rule, bus spacing
 * and a clearance value read from a rule. Because the interface is IUnknown-based, declaration
 * order is the vtable layout. For that reason the IPCB_InteractiveProcess members are repeated
 * first, and any reordering, insertion or removal shifts every later slot.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
   /// <summary>
   /// This Guid is the identifier callers ask for through QueryInterface. It differs from the
   /// differential-pair interface's Guid even though their leading members match, so the two
   /// interfaces are never interchangeable.
   /// </summary>
   [ComVisible(true)]
   [Guid("353560E5-B456-4E39-A483-7701846693F0")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_InteractiveMultiRoutingProcess : IPCB_CustomInteractiveRoutingProcess, IPCB_InteractiveProcess, RT_InteractiveProcess.IInteractiveProcess
   {
      // Methods:
      RT_InteractiveProcess.TInteractiveProcessId GetState_ProcessId();
      void BeginUpdate();
      void EndUpdate();

      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_Board GetState_Board();

      /// <summary>
      /// Each bool crosses as a single byte through I1, with true as 1. Dropping the attribute
      /// would fall back to a two-byte VARIANT_BOOL and break agreement with the other side.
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

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_RouteModeEnabled(TAdvancedRouteMode argMode);

      TRoutingCornerStyle GetState_RoutingCornerStyle();

      /// <summary>
      /// TCoordPoint is returned by value with no marshalling attribute, so its own layout alone
      /// decides how it crosses.
      /// </summary>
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

      /// <summary>
      /// GetState_ViaTemplateChanged is read-only; no setter for it is declared in this interface.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_ViaTemplateChanged();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_Width();

      TRoutingWidthMode NextRoutingWidthMode();

      int NextViaLayerPair();

      TRoutingWidthMode NextViaSizeMode();

      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_PadViaTemplate NextViaTemplate();
      /// <summary>
      /// The setters follow all the getters and Next* members in one block. Their relative order
      /// matters as much as the getters' order, since each setter sits in its own slot.
      /// </summary>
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

      /// <summary>
      /// The argument is passed as a one-byte bool; [In] only restates the default direction for a
      /// by-value parameter.
      /// </summary>
      TRoutingWidthMode GetTrackWidthMode([In, MarshalAs(UnmanagedType.I1)] bool argCheckPickupTrackWidth);
      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_ViaCombinationManagerInterface GetState_ViaCombinationManager();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_FollowMode();

      int GetState_PadEntryStability();
      void SetState_PadEntryStability(int argNewValue);

      THuggingStyle GetState_HuggingStyle();
      void SetState_HuggingStyle(THuggingStyle argNewValue);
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
      /// Members after GetRoutingOptions are specific to this interface, starting with the max/min
      /// width constraint, which is returned as a COM interface reference.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_MaxMinWidthConstraint GetState_WidthRule();

      /// <summary>
      /// Bus spacing crosses as a 32-bit int in both directions; the setter's [In] only restates
      /// the default for a by-value argument.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_BusSpacing();
      void SetState_BusSpacing([In, MarshalAs(UnmanagedType.I4)] int argNewValue);

      /// <summary>
      /// A read-only 32-bit int with no matching setter in this interface.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_GetMinClearanceFromRule();

      /// <summary>
      /// EditMaxMinWidthRule holds the last slot, so a new member can only go after it without
      /// moving any existing slot.
      /// </summary>
      void EditMaxMinWidthRule();
   }
}
