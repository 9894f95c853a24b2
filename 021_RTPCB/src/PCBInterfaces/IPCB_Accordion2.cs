/*
 * Declares a COM interface, identified by a fixed GUID, through which managed code calls an object
 * across COM interop. The members run from board, layer, flag and relation accessors through
 * geometry and editing calls to the members named for the accordion: its settings, start and end
 * points, a primitive list and length reporting. Because the interface is InterfaceIsIUnknown,
 * calls are dispatched by vtable slot in declaration order, so the order of members here must
 * match the implementing object's layout exactly. Each bool crosses as a single byte, strings
 * cross as BSTRs unless marked otherwise, and object references cross as COM interface pointers.
 */
namespace PCBInterfaces
{

	using GeneratedInterfaces.PCBInterfaceWrappers;
	using RT_PCB;
	using Basic;
	using PCBDataModel.Interfaces.PolygonalShape;
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The GUID is the interface identifier that casts and QueryInterface ask for, so changing it
	/// leaves existing implementations unreachable through this type.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("3CF152DC-0C73-44DF-8323-625CF1A86304")]
	public interface IPCB_Accordion2 : RT_PCB.IPCB_Accordion, RT_PCB.IPCB_Primitive
	{
		/// <summary>
		/// IUnknown takes vtable slots 0 to 2, so GetState_Board is slot 3 and GetState_ObjectID is
		/// slot 4. Inserting or moving any member shifts every later slot, and calls then land on
		/// the wrong method. Members inherited from IPCB_Accordion and IPCB_Primitive add no slots
		/// to this interface, so only the members listed in this body make up its vtable.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Board GetState_Board();
		RT_PCB.TObjectId GetState_ObjectID();
		RT_PCB.TV6_Layer GetState_Layer();
		/// <summary>
		/// UnmanagedType.I1 passes the bool as one byte, 0 for false and 1 for true. Without it,
		/// COM interop would expect a two-byte VARIANT_BOOL instead. Each bool parameter and result
		/// below carries the same attribute.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();
		void SetState_Selected(
			[MarshalAs(UnmanagedType.I1)]
			bool argb);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();
		void SetState_IsPreRoute(
			[MarshalAs(UnmanagedType.I1)]
			bool argb);
		/// <summary>
		/// argIndex selects which entry is read or written. The declaration puts no bound on it, so
		/// any range check is left to the implementation.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(
			int argIndex);
		void SetState_InSelectionMemory(
			int argIndex,
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PadCacheRobotFlag();
		void SetState_PadCacheRobotFlag(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();
		void SetState_Enabled(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_Direct();
		void SetState_Enabled_Direct(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vNet();
		void SetState_Enabled_vNet(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vPolygon();
		void SetState_Enabled_vPolygon(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vComponent();
		void SetState_Enabled_vComponent(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vCoordinate();
		void SetState_Enabled_vCoordinate(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vDimension();
		void SetState_Enabled_vDimension(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Used();
		void SetState_Used(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DRCError();
		void SetState_DRCError(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag1();
		void SetState_MiscFlag1(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag2();
		void SetState_MiscFlag2(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag3();
		void SetState_MiscFlag3(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableDraw();
		void SetState_EnableDraw(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Moveable();
		void SetState_Moveable(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UserRouted();
		void SetState_UserRouted(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_TearDrop();
		void SetState_TearDrop(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting();
		void SetState_IsTenting(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Top();
		void SetState_IsTenting_Top(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Bottom();
		void SetState_IsTenting_Bottom(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Top();
		void SetState_IsTestPoint_Top(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Bottom();
		void SetState_IsTestPoint_Bottom(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Top();
		void SetState_IsAssyTestPoint_Top(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Bottom();
		void SetState_IsAssyTestPoint_Bottom(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsKeepout();
		void SetState_IsKeepout(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AllowGlobalEdit();
		void SetState_AllowGlobalEdit(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PolygonOutline();
		void SetState_PolygonOutline(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InBoard();
		void SetState_InBoard(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InPolygon();
		void SetState_InPolygon(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InComponent();
		void SetState_InComponent(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InNet();
		void SetState_InNet(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InCoordinate();
		void SetState_InCoordinate(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InDimension();
		void SetState_InDimension(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DrawAsPreview();
		void SetState_DrawAsPreview(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		/// <summary>
		/// GetState_IsElectricalPrim has no matching setter in this interface, so the value can
		/// only be read from this side.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();
		/// <summary>
		/// The Board and Layer setters sit here, far from their getters at the top. Slot positions
		/// follow this order, not the getter and setter pairing.
		/// </summary>
		void SetState_Board(
			[MarshalAs(UnmanagedType.Interface)]
			RT_PCB.IPCB_Board argBoard);
		void SetState_Layer(
			RT_PCB.TV6_Layer argLayer);
		/// <summary>
		/// String results without MarshalAs come back as BSTRs. The interop layer copies each one
		/// into a managed string and frees the native buffer.
		/// </summary>
		string GetState_ObjectIDString();
		string GetState_Identifier();
		string GetState_DescriptorString();
		string GetState_DetailString();
		string GetState_UniqueId();
		string GetState_Handle();
		/// <summary>
		/// [In] makes the string travel caller to callee only, as a BSTR, and nothing is copied
		/// back.
		/// </summary>
		void SetState_UniqueID(
			[In] string argValue);
		/// <summary>
		/// ushort limits Index to 0 through 65535, while UnionIndex just below is a signed int.
		/// </summary>
		ushort GetState_Index();
		void SetState_Index(
			ushort argIndex);
		int GetState_UnionIndex();
		void SetState_UnionIndex(
			int argValue);
		RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
		int GetState_ReliefConductorWidth();
		int GetState_ReliefEntries();
		int GetState_ReliefAirGap();
		int GetState_PasteMaskExpansion();
		int GetState_SolderMaskExpansion();
		int GetState_PowerPlaneClearance();
		int GetState_PowerPlaneReliefExpansion();
		/// <summary>
		/// Each relation getter returns a COM interface pointer wrapped for managed use, and a null
		/// pointer comes back as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Net GetState_Net();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Component GetState_Component();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Polygon GetState_Polygon();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Coordinate GetState_Coordinate();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Dimension GetState_Dimension();
		RT_PCB.TViewableObjectID GetState_ViewableObjectID();
		/// <summary>
		/// Passing null to these setters sends a null interface pointer.
		/// </summary>
		void SetState_Net(
			[MarshalAs(UnmanagedType.Interface)]
			RT_PCB.IPCB_Net argValue);
		void SetState_Component(
			[MarshalAs(UnmanagedType.Interface)]
			RT_PCB.IPCB_Component argValue);
		void SetState_Polygon(
			[MarshalAs(UnmanagedType.Interface)]
			RT_PCB.IPCB_Polygon argValue);
		void SetState_Coordinate(
			[MarshalAs(UnmanagedType.Interface)]
			RT_PCB.IPCB_Coordinate argValue);
		void SetState_Dimension(
			[MarshalAs(UnmanagedType.Interface)]
			RT_PCB.IPCB_Dimension argValue);
		/// <summary>
		/// The IntPtr is a raw address that the interop layer does not treat as an object, so it
		/// holds no reference and does not keep anything alive.
		/// </summary>
		IntPtr I_ObjectAddress();
		/// <summary>
		/// Each rectangle is returned by value, so changing the returned struct does not change the
		/// object.
		/// </summary>
		Basic.TCoordRect BoundingRectangle();
		Basic.TCoordRect BoundingRectangleForSelection();
		Basic.TCoordRect BoundingRectangleForPainting();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable(
			RT_PCB.TAdvPCBFileFormatVersion argVer);
		void MoveByXY(
			int argX,
			int argY);
		void MoveToXY(
			int argX,
			int argY);
		void RotateBy(
			double argngle);
		/// <summary>
		/// FlipXY and Mirror have identical parameter lists, so swapping their order here would
		/// still compile but would call the other method.
		/// </summary>
		void FlipXY(
			int argxis,
			RT_PCB.TMirrorOperation argMirrOp);
		void Mirror(
			int argxis,
			RT_PCB.TMirrorOperation argMirrOp);
		void SwapLayerPairs();
		void GraphicallyInvalidate();
		void BeginModify();
		void EndModify();
		void CancelModify();
		/// <summary>
		/// With LPWStr, the StringBuilder is passed as a UTF-16 buffer whose size comes from its
		/// capacity, and the callee's text is copied back up to the terminating null. The capacity
		/// must therefore be large enough before the call.
		/// </summary>
		void Export_ToParameters(
			[MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
		/// <summary>
		/// The member is matched by slot, not by name, so the spelling has no effect on the call.
		/// </summary>
		int RequiredParamterSpace();
		/// <summary>
		/// These V7 layer accessors use Basic.TV7_Layer and are separate vtable entries from the
		/// RT_PCB.TV6_Layer accessors declared earlier.
		/// </summary>
		void SetState_V7Layer(
			Basic.TV7_Layer argL);
		Basic.TV7_Layer GetState_V7Layer();
		Basic.TCoordRect BoundingRectangleChildren();
		/// <summary>
		/// The result is typed as IPCB_Primitive. Casting it to IPCB_Accordion2 performs a
		/// QueryInterface for this interface's GUID.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive Replicate();
		/// <summary>
		/// The eight arguments cross positionally in this order: a one-byte bool, a uint, a float,
		/// two ints and three floats. The callee's signature must match them type by type.
		/// </summary>
		void SetState_Preview(
			[MarshalAs(UnmanagedType.I1)]
			bool argEnable,
			uint argColor,
			float argOpacity,
			int argz,
			int argHeight,
			float argsx,
			float argsy,
			float argSZ);
		/// <summary>
		/// Six values are readable here, but setters follow for only four of them, so
		/// EstimateLength and ConnecitonLength are read-only through this interface.
		/// </summary>
		int GetState_EstimateLength();
		int GetState_ConnecitonLength();
		int GetState_MaxAmplitude();
		int GetState_AmplitudeIncrement();
		int GetState_Gap();
		int GetState_GapIncrement();
		RT_PCB.TAccordionStyle GetState_Style();
		void SetState_MaxAmplitude(
			int argValue);
		void SetState_AmplitudeIncrement(
			int argValue);
		void SetState_Gap(
			int argValue);
		void SetState_GapIncrement(
			int argValue);
		void SetState_Style(
			RT_PCB.TAccordionStyle argValue);
		void UpdateNetByPrimitive(
			[MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_AccordionMakerSettings GetState_Settings();
		void Rebuild();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCBDM_PolygonalShape GetState_BoundingPolygon();
		[return: MarshalAs(UnmanagedType.Interface)]
		IContainer GetState_SegmentsToTune();
		/// <summary>
		/// Points are returned by value and set by value, so editing a returned point has no effect
		/// until it is passed to the matching setter.
		/// </summary>
		RT_PCB.TCoordPoint GetState_StartPoint();
		RT_PCB.TCoordPoint GetState_EndPoint();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive GetState_SeedPrimitive();
		void SetState_StartPoint(
			RT_PCB.TCoordPoint argValue);
		void SetState_EndPoint(
			RT_PCB.TCoordPoint argValue);
		/// <summary>
		/// RemovePrimList takes no argument, so it cannot remove a single entry. PrimListAt
		/// declares no bound on argI, and PrimListCount is the only count this interface offers.
		/// </summary>
		int PrimListCount();
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive PrimListAt(
			int argI);
		void RemovePrimList();
		void AddToPrimList(
			[MarshalAs(UnmanagedType.Interface)]
			RT_PCB.IPCB_Primitive argPrimitive);
		/// <summary>
		/// The one-byte bool chooses which of two stored indexes is read. The setter below uses the
		/// same bool followed by the new int.
		/// </summary>
		int GetState_LeftRightSegmentInd(
			[MarshalAs(UnmanagedType.I1)]
			bool argRight);
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCBDM_PolygonalShape GetState_CentralLine();
		void SetState_LeftRightSegmentInd(
			[MarshalAs(UnmanagedType.I1)]
			bool argRight,
			int argInd);
		/// <summary>
		/// SetState_Valid has no getter in this interface.
		/// </summary>
		void SetState_Valid(
			[MarshalAs(UnmanagedType.I1)]
			bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsDiffPair();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsInternal();
		/// <summary>
		/// ReportLengthsDiffPair takes the same two ints as ReportLengths, followed by two more.
		/// </summary>
		void ReportLengths(
			int argSignalLength,
			int argRoutedLength);
		void ReportLengthsDiffPair(
			int argSignalLength,
			int argRoutedLength,
			int argDiffPairSignalLength,
			int argDiffPairRoutedLength);
		int GetState_AccordionLength();
		/// <summary>
		/// This setter is declared last, far from GetState_SeedPrimitive, so any new member must be
		/// added after it to keep every existing slot unchanged.
		/// </summary>
		void SetState_SeedPrimitive(
			[MarshalAs(UnmanagedType.Interface)]
			RT_PCB.IPCB_Primitive argPrimitive);
	}
}
