/*
 * Declares the COM contract for a differential-pair object. It covers primitive-wide state such as
 * flags, board, layer, owners, geometry and modify calls, plus the pair's own name, positive and
 * negative nets, gather-control flag, reroute and average length. No logic runs here: every call
 * is dispatched through the interface's vtable to whatever object implements it. The marshalling
 * attributes fix how each bool, object reference, string and text buffer crosses the COM boundary.
 * Slots are assigned from declaration order, so the order of members below is part of the binary
 * contract with the other side.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
	/// <summary>
	/// The Guid is the interface identifier that QueryInterface matches on, so changing it stops
	/// existing callers from finding this interface. InterfaceIsIUnknown gives a pure vtable with
	/// no IDispatch late binding. Slots follow the three IUnknown methods in the order members are
	/// declared below, so inserting, removing or reordering a member shifts every later slot and
	/// makes callers reach the wrong method. The global:: prefix resolves System from the root
	/// namespace, so no nested type or namespace named System can capture these attribute names.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(true), global::System.Runtime.InteropServices.Guid("42FCBBFA-38D5-4EA9-9ACC-9A2BF31C7A8C"), global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_DifferentialPair2 : IPCB_DifferentialPair, IPCB_Primitive
	{
		/// <summary>
		/// UnmanagedType.Interface passes the board as a COM interface pointer, so both sides refer
		/// to one object rather than a marshalled copy. A null pointer from the other side arrives
		/// here as null.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		TObjectId GetState_ObjectID();

		TV6_Layer GetState_Layer();

		/// <summary>
		/// I1 marshals the bool as a single byte, zero for false and any nonzero byte for true.
		/// This replaces the two-byte VARIANT_BOOL that COM interface methods use by default. Every
		/// bool return and parameter below carries the same attribute, and it must match the width
		/// the implementation reads and writes, or the value is taken at the wrong size.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Selected();

		void SetState_Selected([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsPreRoute();

		void SetState_IsPreRoute([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

		/// <summary>
		/// argIndex picks which selection-memory entry is read; this declaration places no bound on
		/// it, so negative or large values are passed through as given.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InSelectionMemory(int argIndex);

		/// <summary>
		/// Takes the same index as the getter, followed by the one-byte value to store; arguments
		/// are matched by position, not by name.
		/// </summary>
		void SetState_InSelectionMemory(int argIndex, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_PadCacheRobotFlag();

		void SetState_PadCacheRobotFlag([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled();

		void SetState_Enabled([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_Direct();

		void SetState_Enabled_Direct([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vNet();

		void SetState_Enabled_vNet([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vPolygon();

		void SetState_Enabled_vPolygon([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vComponent();

		void SetState_Enabled_vComponent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vCoordinate();

		void SetState_Enabled_vCoordinate([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled_vDimension();

		void SetState_Enabled_vDimension([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Used();

		void SetState_Used([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_DRCError();

		void SetState_DRCError([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_MiscFlag1();

		void SetState_MiscFlag1([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_MiscFlag2();

		void SetState_MiscFlag2([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_MiscFlag3();

		void SetState_MiscFlag3([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_EnableDraw();

		void SetState_EnableDraw([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Moveable();

		void SetState_Moveable([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_UserRouted();

		void SetState_UserRouted([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_TearDrop();

		void SetState_TearDrop([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTenting();

		void SetState_IsTenting([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTenting_Top();

		void SetState_IsTenting_Top([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTenting_Bottom();

		void SetState_IsTenting_Bottom([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTestPoint_Top();

		void SetState_IsTestPoint_Top([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsTestPoint_Bottom();

		void SetState_IsTestPoint_Bottom([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Top();

		void SetState_IsAssyTestPoint_Top([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Bottom();

		void SetState_IsAssyTestPoint_Bottom([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsKeepout();

		void SetState_IsKeepout([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_AllowGlobalEdit();

		void SetState_AllowGlobalEdit([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_PolygonOutline();

		void SetState_PolygonOutline([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InBoard();

		void SetState_InBoard([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InPolygon();

		void SetState_InPolygon([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InComponent();

		void SetState_InComponent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InNet();

		void SetState_InNet([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InCoordinate();

		void SetState_InCoordinate([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InDimension();

		void SetState_InDimension([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_DrawAsPreview();

		void SetState_DrawAsPreview([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();

		/// <summary>
		/// The board argument crosses as an interface pointer; passing null sends a null pointer,
		/// and what the implementation does with it is outside this declaration.
		/// </summary>
		void SetState_Board([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);

		void SetState_Layer(TV6_Layer argLayer);

		/// <summary>
		/// None of these strings has a MarshalAs attribute, so the COM default applies: each return
		/// crosses as a BSTR, which the marshaler copies into a managed string and then frees.
		/// </summary>
		string GetState_ObjectIDString();

		string GetState_Identifier();

		string GetState_DescriptorString();

		string GetState_DetailString();

		string GetState_UniqueId();

		string GetState_Handle();

		/// <summary>
		/// [In] limits marshalling to the caller-to-callee direction, so nothing the callee does to
		/// the incoming text is copied back to the caller.
		/// </summary>
		void SetState_UniqueID([global::System.Runtime.InteropServices.In] string argValue);

		ushort GetState_Index();

		/// <summary>
		/// The index is a 16-bit unsigned value, 0 to 65535. A wider value must be cast explicitly,
		/// and an unchecked cast wraps it: (ushort)70000 is 70000 - 65536 = 4464.
		/// </summary>
		void SetState_Index(ushort argIndex);

		int GetState_UnionIndex();

		void SetState_UnionIndex(int argValue);

		TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

		int GetState_ReliefConductorWidth();

		int GetState_ReliefEntries();

		int GetState_ReliefAirGap();

		int GetState_PasteMaskExpansion();

		int GetState_SolderMaskExpansion();

		int GetState_PowerPlaneClearance();

		int GetState_PowerPlaneReliefExpansion();

		/// <summary>
		/// Each of the five getters from here to GetState_Dimension returns an interface pointer,
		/// and a null pointer arrives as null. Callers test the result before using it.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Net GetState_Net();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Component GetState_Component();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Polygon GetState_Polygon();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Coordinate GetState_Coordinate();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Dimension GetState_Dimension();

		TViewableObjectID GetState_ViewableObjectID();

		/// <summary>
		/// The five association setters pass their argument as an interface pointer by reference,
		/// so the implementation holds the caller's object rather than a copy.
		/// </summary>
		void SetState_Net([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);

		void SetState_Component([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Component argValue);

		void SetState_Polygon([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Polygon argValue);

		void SetState_Coordinate([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Coordinate argValue);

		void SetState_Dimension([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Dimension argValue);

		/// <summary>
		/// The address comes back as a raw IntPtr with no garbage-collector tracking or lifetime
		/// management. Whatever it points to stays owned by the implementing side and may change or
		/// be released without the managed caller knowing.
		/// </summary>
		IntPtr I_ObjectAddress();

		TCoordRect BoundingRectangle();

		TCoordRect BoundingRectangleForSelection();

		TCoordRect BoundingRectangleForPainting();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsHidden();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsFreePrimitive();

		/// <summary>
		/// The file-format version crosses by value as an enum, and the one-byte bool result
		/// follows the same I1 rule as the state getters.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsSaveable(TAdvPCBFileFormatVersion argVer);

		/// <summary>
		/// Both move methods take two 32-bit signed values in X, Y order. Because both are int,
		/// swapping the arguments still compiles and only shows up in behaviour.
		/// </summary>
		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		/// <summary>
		/// The angle crosses by value as an eight-byte double; no unit is fixed by this
		/// declaration.
		/// </summary>
		void RotateBy(double argngle);

		/// <summary>
		/// FlipXY and Mirror share one signature: an int followed by a TMirrorOperation enum value,
		/// both by value and matched by position.
		/// </summary>
		void FlipXY(int argxis, TMirrorOperation argMirrOp);

		void Mirror(int argxis, TMirrorOperation argMirrOp);

		void SwapLayerPairs();

		void GraphicallyInvalidate();

		void BeginModify();

		void EndModify();

		void CancelModify();

		/// <summary>
		/// LPWStr on a StringBuilder passes a caller-allocated UTF-16 buffer whose size comes from
		/// the builder's Capacity. The callee writes into it, and text up to the first null
		/// character is copied back into the builder. The caller must therefore set Capacity large
		/// enough before the call, because output beyond it cannot be returned.
		/// </summary>
		void Export_ToParameters([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] StringBuilder argParams);

		int RequiredParamterSpace();

		void SetState_V7Layer(TV7_Layer argL);

		TV7_Layer GetState_V7Layer();

		TCoordRect BoundingRectangleChildren();

		/// <summary>
		/// The copy comes back typed as IPCB_Primitive, not as this interface. Casting it back to
		/// IPCB_DifferentialPair2 on a COM object issues a QueryInterface for the Guid above, and
		/// the cast fails if the copy does not answer to it.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Replicate();

		/// <summary>
		/// Eight arguments cross by value in a fixed order: a one-byte bool, a 32-bit unsigned int,
		/// a float, two ints and three floats. Several share a type, so a swapped pair compiles
		/// silently; keep the order in step with the implementation.
		/// </summary>
		void SetState_Preview([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

		string GetState_Name();

		/// <summary>
		/// The positive and negative nets come back as separate interface pointers; either may be
		/// null, and nothing here requires the two to differ.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Net GetState_PositiveNet();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Net GetState_NegativeNet();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_GatherControl();

		/// <summary>
		/// Unlike SetState_UniqueID this parameter has no [In]. Strings already marshal in-only by
		/// default, though, so both setters send their text one way as a BSTR.
		/// </summary>
		void SetState_Name(string argValue);

		/// <summary>
		/// SetState_PositiveNet and SetState_NegativeNet each replace one side independently.
		/// Nothing in this interface ties the two calls together or enforces an order between them.
		/// </summary>
		void SetState_PositiveNet([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);

		void SetState_NegativeNet([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);

		/// <summary>
		/// The gather-control flag uses the same one-byte bool encoding as the other state setters.
		/// </summary>
		void SetState_GatherControl([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Like every member here, Reroute carries no PreserveSig, so the method's HRESULT is
		/// hidden. A failure code is raised as an exception in managed code rather than returned,
		/// and callers that must keep going wrap the call accordingly.
		/// </summary>
		void Reroute();

		/// <summary>
		/// The value is computed on the implementing side. This declaration fixes only its slot and
		/// its 32-bit signed int return, so a result above 2,147,483,647 cannot be represented
		/// here.
		/// </summary>
		int GetState_PairAverageLength();
	}
}
