/*
 * Declares, for COM interop, the contract through which managed code reads and changes the state
 * of a custom interactive routing process. Paired GetState_/SetState_ methods cover routing
 * options such as via pushing, corner style, current and next layer, net, widths and via settings.
 * A few Next, Edit and accessor members hand back related values and objects. Calls go straight
 * through the native vtable, so each method's slot is fixed by its position in this declaration,
 * and every bool crossing the boundary is marshalled as a single byte.
 */
using Basic;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// InterfaceIsIUnknown makes the runtime call these members by vtable slot in declaration
    /// order, with no IDispatch layer. Inserting, removing or reordering a method shifts every
    /// later slot, so calls land on the wrong native function. The Guid is the interface ID the
    /// runtime uses when it queries a native object for this interface.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("A1165DEC-03A4-462C-ADD5-8AB5E940C187")]
	public interface IPCB_CustomInteractiveRoutingProcess : IPCB_InteractiveProcess, RT_InteractiveProcess.IInteractiveProcess
	{
		RT_InteractiveProcess.TInteractiveProcessId GetState_ProcessId();
		void BeginUpdate();
		void EndUpdate();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();
		/// <summary>
		/// Without I1 the marshaller treats a bool as a four-byte Win32 BOOL. The one-byte form is
		/// used on every bool return and parameter here, so a new bool member must carry the same
		/// attribute or it reads or writes the wrong width.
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
		/// <summary>
		/// Interface-typed results such as this net come back as COM interface pointers wrapped by
		/// the runtime, and a null pointer reaches managed code as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Net GetState_Net();
		TV7_Layer GetState_NextLayer();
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
		/// The mode argument selects which advanced route mode is queried, so one method reports
		/// the enabled flag for any mode. SetState_RouteModeEnabled below takes the same mode
		/// together with the new flag.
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
		TRoutingWidthMode GetState_ViaSizeMode();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_PadViaTemplate GetState_ViaTemplate();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ViaTemplateChanged();
		int GetState_Width();
		TRoutingWidthMode NextRoutingWidthMode();
		int NextViaLayerPair();
		TRoutingWidthMode NextViaSizeMode();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_PadViaTemplate NextViaTemplate();
		void SetState_AllowViaPushing([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_AutoRemoveAntennas([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_AutoRemoveLoops([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_AutoTerminateRouting([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_CornerRounding([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_CurrentLayer([In]TV7_Layer argValue);
		void SetState_DisplayClearanceBounds([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_FollowMouseTrail([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_GlossEffort(TGlossEffort argValue);
		void SetState_HoleSize(int argValue);
		void SetState_Net([In, MarshalAs(UnmanagedType.Interface)]IPCB_Net argValue);
		void SetState_NextLayer(TV7_Layer argValue);
		void SetState_InternalNextLayer(TV7_Layer argValue);
		void SetState_PickupWidthFromExistingRoutes([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_PinSwapping([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_ReduceClearanceDisplayArea([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_RestrictTo9045([MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_RouteMode(TAdvancedRouteMode argValue);
		void SetState_RouteModeEnabled(TAdvancedRouteMode argMode, [MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetState_RoutingCornerStyle(TRoutingCornerStyle argValue);
		void SetState_RoutingPoint(TCoordPoint argValue);
		void SetState_RoutingWidthMode(TRoutingWidthMode argValue);
		void SetState_SubnetJumperLength(int argValue);
		void SetState_ViaDiameter(int argValue);
		void SetState_ViaLayerPair(int argValue);
		void SetState_ViaSizeMode(TRoutingWidthMode argValue);
		void SetState_ViaTemplate([MarshalAs(UnmanagedType.Interface), In]IPCB_PadViaTemplate argValue);
		void SetState_Width(int argValue);
		void EditRoutingViaStyleRule();
		TRoutingWidthMode GetTrackWidthMode([MarshalAs(UnmanagedType.I1), In]bool argCheckPickupTrackWidth);
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ViaCombinationManagerInterface GetState_ViaCombinationManager();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_FollowMode();
		int GetState_PadEntryStability();
		void SetState_PadEntryStability(int argNewValue);
		THuggingStyle GetState_HuggingStyle();
		void SetState_HuggingStyle(THuggingStyle argNewValue);
		/// <summary>
		/// Miter and minimum arc sizes are doubles, unlike the int widths, via diameter and hole
		/// size above.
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
	}
}
