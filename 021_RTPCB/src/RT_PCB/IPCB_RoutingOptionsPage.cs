/*
 * Declares the managed view of a COM interface for a routing options object, exposing paired
 * getters and setters for the options it holds as enums, bools, doubles and an int.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
/// <summary>
/// It has no base interface, so its first member sits directly after the three IUnknown slots.
/// Member order must match the native vtable exactly.
/// </summary>
[Guid("2131E587-7CA7-4E27-B01C-7C4D5CC9FFFE"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IPCB_RoutingOptionsPage
{
	/// <summary>
	/// The enabled flag is stored per TAdvancedRouteMode value, separately from the single current
	/// mode read and set by the pair below.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_ConflictModeEnabled(TAdvancedRouteMode argMode);

	void SetState_ConflictModeEnabled(TAdvancedRouteMode argMode, [MarshalAs(UnmanagedType.I1)] bool argValue);

	TAdvancedRouteMode GetState_ConflictMode();

	void SetState_ConflictMode(TAdvancedRouteMode argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_SmartDrag();

	void SetState_SmartDrag([MarshalAs(UnmanagedType.I1)] bool argValue);

	TAvoidObstacleMode GetState_DragAvoidObstacleMode();

	void SetState_DragAvoidObstacleMode(TAvoidObstacleMode argValue);

	TDragSelectUnselectMode GetState_DragUnselected();

	/// <summary>
	/// Getter and setter spellings differ, as in GetState_DragUnselected and
	/// SetState_DragUnSelected. Native calls bind by slot position, not by name, so only the order
	/// is fixed.
	/// </summary>
	void SetState_DragUnSelected(TDragSelectUnselectMode argValue);

	TDragSelectUnselectMode GetState_Dragselected();

	void SetState_DragSelected(TDragSelectUnselectMode argValue);

	TVertexAction GetState_VertexAction();

	void SetState_VertexAction(TVertexAction argNewValue);

	TPushMode GetState_ComponentPushing();

	void SetState_ComponentPushing(TPushMode argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_ComponentReroute();

	void SetState_ComponentReroute([MarshalAs(UnmanagedType.I1)] bool argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_ComponentMoveRelevantRouting();

	void SetState_ComponentMoveRelevantRouting([MarshalAs(UnmanagedType.I1)] bool argValue);

	TNetLineMode GetState_ComponentNetLineMode();

	void SetState_ComponentNetLineMode(TNetLineMode argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_AutoTerminateRouting();

	void SetState_AutoTerminateRouting([MarshalAs(UnmanagedType.I1)] bool argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_AutoRemoveLoops();

	void SetState_AutoRemoveLoops([MarshalAs(UnmanagedType.I1)] bool argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_AutoRemoveViaLoops();

	void SetState_AutoRemoveViaLoops([MarshalAs(UnmanagedType.I1)] bool argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_AutoRemoveAntennas();

	void SetState_AutoRemoveAntennas([MarshalAs(UnmanagedType.I1)] bool argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_AllowViaPushing();

	void SetState_AllowViaPushing([MarshalAs(UnmanagedType.I1)] bool argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_DisplayClearanceBounds();

	void SetState_DisplayClearanceBounds([MarshalAs(UnmanagedType.I1)] bool argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_ReduceClearanceDisplayArea();

	void SetState_ReduceClearanceDisplayArea([MarshalAs(UnmanagedType.I1)] bool argValue);

	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_PickupWidthFromExistingRoutes();

	void SetState_PickupWidthFromExistingRoutes([MarshalAs(UnmanagedType.I1)] bool argValue);

	TRoutingWidthMode GetState_RoutingWidthMode();

	void SetState_RoutingWidthMode(TRoutingWidthMode argValue);

	/// <summary>
	/// The via size mode reuses the TRoutingWidthMode enum, so both settings share its value range.
	/// </summary>
	TRoutingWidthMode GetState_ViaSizeMode();

	void SetState_ViaSizeMode(TRoutingWidthMode argValue);

	TGlossEffort GetState_GlossEffort();

	void SetState_GlossEffort(TGlossEffort argNewValue);

	TGlossEffort GetState_NeighborGlossEffort();

	void SetState_NeighborGlossEffort(TGlossEffort argNewValue);

	THuggingStyle GetState_HuggingStyle();

	void SetState_HuggingStyle(THuggingStyle argValue);

	/// <summary>
	/// Doubles pass as eight-byte values, and the native signature must also use a double for the
	/// value to arrive intact.
	/// </summary>
	double GetState_MinimumArcSize();

	void SetState_MinimumArcSize(double argValue);

	double GetState_MiterSize();

	void SetState_MiterSize(double argValue);

	int GetState_PadEntryStability();

	void SetState_PadEntryStability(int argValue);

	/// <summary>
	/// The last slot of the interface, so any new member goes after this pair.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)]
	bool GetState_DifferentialPairMode();

	void SetState_DifferentialPairMode([MarshalAs(UnmanagedType.I1)] bool argValue);
}
}
