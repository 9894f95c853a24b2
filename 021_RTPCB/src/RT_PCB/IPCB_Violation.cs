/*
 * Declares the COM contract for a violation: IPCB_Primitive members restated with new, then
 * members returning a name, a rule, two primitives, descriptions and waiver data. Calls go through
 * an IUnknown vtable, so declaration order fixes each method's slot, and the base members are
 * restated because .NET interop does not lay a base interface's methods into a derived interface's
 * vtable. Adding, removing or reordering any member shifts every later slot and breaks calls into
 * the native object. Waiver data travels as IPCB_WaivedViolationInfo, which IPCB_ViolationsFactory
 * creates.
 */
using Melnotro;
using Melnotro.Edp.Interfaces;
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	/// <summary>
	/// Native objects are cast to this interface by this GUID, so it has to equal the identifier
	/// the native side answers to in QueryInterface.
	/// </summary>
	[Guid("FCB93D45-663D-42F6-9835-B498ED4B4896")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_Violation : IPCB_Primitive
	{
		/// <summary>
		/// Interface marshalling wraps the returned COM pointer as IPCB_Board; a null pointer comes
		/// back as null, which holds for every interface-typed result below.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Board GetState_Board();

		new TObjectId GetState_ObjectID();

		new TV6_Layer GetState_Layer();

		/// <summary>
		/// I1 makes the result a one-byte boolean; without it COM interop would use a wider boolean
		/// and misread the value, and the same holds for each bool argument and result carrying
		/// this attribute.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Selected();

		new void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsPreRoute();

		new void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

		/// <summary>
		/// argIndex picks which selection memory is read; SetState_InSelectionMemory takes the same
		/// index to change that entry.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InSelectionMemory(int argIndex);

		new void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_PadCacheRobotFlag();

		new void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled();

		new void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_Direct();

		new void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vNet();

		new void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vPolygon();

		new void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vComponent();

		new void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vCoordinate();

		new void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vDimension();

		new void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Used();

		new void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_DRCError();

		new void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_MiscFlag1();

		new void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_MiscFlag2();

		new void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_MiscFlag3();

		new void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_EnableDraw();

		new void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Moveable();

		new void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_UserRouted();

		new void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_TearDrop();

		new void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTenting();

		new void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTenting_Top();

		new void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTenting_Bottom();

		new void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTestPoint_Top();

		new void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTestPoint_Bottom();

		new void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsAssyTestPoint_Top();

		new void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsAssyTestPoint_Bottom();

		new void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsKeepout();

		new void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_AllowGlobalEdit();

		new void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_PolygonOutline();

		new void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InBoard();

		new void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InPolygon();

		new void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InComponent();

		new void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InNet();

		new void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InCoordinate();

		new void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InDimension();

		new void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_DrawAsPreview();

		new void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsElectricalPrim();

		/// <summary>
		/// SetState_Board and SetState_Layer follow GetState_IsElectricalPrim rather than their
		/// getters near the top, because slot order here comes from the vtable, not from name
		/// pairing; moving them would misroute calls.
		/// </summary>
		new void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

		new void SetState_Layer(TV6_Layer argLayer);

		new string GetState_ObjectIDString();

		new string GetState_Identifier();

		new string GetState_DescriptorString();

		new string GetState_DetailString();

		new string GetState_UniqueId();

		new string GetState_Handle();

		/// <summary>
		/// [In] passes the string one way, into the callee, as a BSTR by the COM default for
		/// strings.
		/// </summary>
		new void SetState_UniqueID([In] string argValue);

		/// <summary>
		/// Index is an unsigned 16-bit value, 0 to 65535, while UnionIndex below is a signed 32-bit
		/// int.
		/// </summary>
		new ushort GetState_Index();

		new void SetState_Index(ushort argIndex);

		new int GetState_UnionIndex();

		new void SetState_UnionIndex(int argValue);

		new TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

		new int GetState_ReliefConductorWidth();

		new int GetState_ReliefEntries();

		new int GetState_ReliefAirGap();

		new int GetState_PasteMaskExpansion();

		new int GetState_SolderMaskExpansion();

		new int GetState_PowerPlaneClearance();

		new int GetState_PowerPlaneReliefExpansion();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Net GetState_Net();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Component GetState_Component();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Polygon GetState_Polygon();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Coordinate GetState_Coordinate();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Dimension GetState_Dimension();

		new TViewableObjectID GetState_ViewableObjectID();

		new void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

		new void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

		new void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

		new void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

		new void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

		/// <summary>
		/// The address comes back as a plain pointer-sized integer; no interface marshalling or
		/// reference counting is applied to it.
		/// </summary>
		new IntPtr I_ObjectAddress();

		new Basic.TCoordRect BoundingRectangle();

		new Basic.TCoordRect BoundingRectangleForSelection();

		new Basic.TCoordRect BoundingRectangleForPainting();

		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsHidden();

		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsFreePrimitive();

		/// <summary>
		/// argVer is a byte from TAdvPCBFileFormatVersion, numbered from zero, so for example
		/// eAdvPCBFormat_Binary_V6 arrives as 10.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsSaveable(TAdvPCBFileFormatVersion argVer);

		new void MoveByXY(int argX, int argY);

		new void MoveToXY(int argX, int argY);

		new void RotateBy(double argngle);

		/// <summary>
		/// FlipXY and Mirror share one signature, an int axis argument plus a TMirrorOperation, so
		/// swapping their slot order would still compile yet call the wrong native method.
		/// </summary>
		new void FlipXY(int argxis, TMirrorOperation argMirrOp);

		new void Mirror(int argxis, TMirrorOperation argMirrOp);

		new void SwapLayerPairs();

		new void GraphicallyInvalidate();

		new void BeginModify();

		new void EndModify();

		new void CancelModify();

		/// <summary>
		/// An LPWStr StringBuilder gives the callee a writable UTF-16 buffer sized from the
		/// builder's capacity, and the written text is copied back into the builder when the call
		/// returns.
		/// </summary>
		new void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

		new int RequiredParamterSpace();

		new void SetState_V7Layer(Basic.TV7_Layer argL);

		new Basic.TV7_Layer GetState_V7Layer();

		new Basic.TCoordRect BoundingRectangleChildren();

		/// <summary>
		/// Replicate's result is typed IPCB_Primitive; reaching the violation members on it takes a
		/// cast, which asks the native object for this interface's GUID.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Primitive Replicate();

		/// <summary>
		/// argEnable is a one-byte flag like the other booleans; the seven values after it are
		/// passed by value in the order declared.
		/// </summary>
		new void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

		/// <summary>
		/// The violation's own members start here, in slots after all the restated primitive
		/// members.
		/// </summary>
		string GetState_Name();

		/// <summary>
		/// The rule is typed as IPCB_Primitive, the same type GetState_Primitive1 and
		/// GetState_Primitive2 return.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive GetState_Rule();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive GetState_Primitive1();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive GetState_Primitive2();

		string GetState_Description();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsRedundant();

		string GetState_ShortDescriptorString();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsWaived();

		/// <summary>
		/// Waiver details come back as IPCB_WaivedViolationInfo; SetState_WaivedInfo takes one as
		/// an [In] argument, and IPCB_ViolationsFactory or that interface's Clone can supply it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_WaivedViolationInfo GetState_WaivedInfo();

		void SetState_WaivedInfo([In] [MarshalAs(UnmanagedType.Interface)] IPCB_WaivedViolationInfo argValue);
	}
}
