/*
 * Declares two COM interfaces through which managed code reaches a native PCB object model. Judged
 * by their methods, one covers a pad primitive (per-layer sizes, shapes, offsets, holes, flags and
 * links to its net, component and board) and the other covers a pad template. Both are
 * IUnknown-based, so each call goes through a native vtable slot fixed by the member's position.
 * The Guid on each is the interface ID requested when a native object is cast to that type.
 * Results cross the interop marshaler: interface pointers become runtime-callable wrappers, bools
 * travel as single bytes, strings as BSTRs, and IntPtr values pass through unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;

namespace RT_PCB {
	/// <summary>
	/// Casting a native object to this type issues QueryInterface with the Guid above, and if the
	/// object does not answer it, the cast throws InvalidCastException. With InterfaceIsIUnknown
	/// the vtable is the three IUnknown slots followed only by the members declared in this body,
	/// in this order. The listed base interfaces add no slots to it, so anything callable through
	/// this type must be declared here. Inserting, removing or reordering a member shifts every
	/// later slot and sends calls to the wrong native function.
	/// </summary>
	[Guid("C59A2AF1-21D3-4F6F-810D-62F6B6632BB1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPCB_Pad3 : RT_PCB.IPCB_Pad2, RT_PCB.IPCB_Pad, RT_PCB.IPCB_Primitive {
		/// <summary>
		/// An interface return is wrapped in a runtime-callable wrapper. A null pointer from the
		/// native side comes back as null, so callers must check before use.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		TObjectId GetState_ObjectID();

		TV6_Layer GetState_Layer();

		/// <summary>
		/// I1 makes the marshaler read a one-byte boolean, and any nonzero byte becomes true.
		/// Without it, the COM default would be a two-byte VARIANT_BOOL, which is the wrong width
		/// for this slot. Every bool parameter and return in both interfaces carries the same
		/// attribute.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();

		/// <summary>
		/// The bool argument is narrowed to a single byte before the call: 1 for true, 0 for false.
		/// </summary>
		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();

		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(int argIndex);

		void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PadCacheRobotFlag();

		void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();

		void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_Direct();

		void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vNet();

		void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vPolygon();

		void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vComponent();

		void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vCoordinate();

		void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vDimension();

		void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Used();

		void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DRCError();

		void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag1();

		void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag2();

		void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag3();

		void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableDraw();

		void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Moveable();

		void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UserRouted();

		void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_TearDrop();

		void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting();

		void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Top();

		void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Bottom();

		void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Top();

		void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Bottom();

		void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Top();

		void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Bottom();

		void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsKeepout();

		void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AllowGlobalEdit();

		void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PolygonOutline();

		void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InBoard();

		void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InPolygon();

		void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InComponent();

		void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InNet();

		void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InCoordinate();

		void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InDimension();

		void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DrawAsPreview();

		void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();

		/// <summary>
		/// A managed object passed here reaches the native side through a COM-callable wrapper,
		/// while an existing runtime-callable wrapper hands back its underlying pointer.
		/// </summary>
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

		void SetState_Layer(TV6_Layer argLayer);

		/// <summary>
		/// Strings with no MarshalAs attribute still cross as BSTR, which is the default for COM
		/// interface methods. They therefore marshal the same way as the strings explicitly marked
		/// BStr in the template interface.
		/// </summary>
		string GetState_ObjectIDString();

		string GetState_Identifier();

		string GetState_DescriptorString();

		string GetState_DetailString();

		string GetState_UniqueId();

		string GetState_Handle();

		/// <summary>
		/// [In] stops the marshaler from copying anything back after the call. The BSTR built for
		/// the argument is freed by the marshaler once the call returns.
		/// </summary>
		void SetState_UniqueID([In]string argValue);

		/// <summary>
		/// The index crosses as an unsigned 16-bit value, from 0 to 65535. A caller casting an int
		/// in unchecked context wraps it, so 70000 becomes 4464 in the matching setter.
		/// </summary>
		ushort GetState_Index();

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
		/// Each of these link getters follows the same rule: a missing link returns null rather
		/// than throwing.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Net GetState_Net();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Component GetState_Component();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Polygon GetState_Polygon();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Coordinate GetState_Coordinate();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Dimension GetState_Dimension();

		TViewableObjectID GetState_ViewableObjectID();

		/// <summary>
		/// The marshaler may query the argument for IPCB_Net before the native call, so an object
		/// that does not answer that interface fails in managed code first.
		/// </summary>
		void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

		void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

		void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

		void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

		void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

		/// <summary>
		/// IntPtr passes through with no marshaling. The address is neither reference counted nor
		/// tracked, so it is meaningful only while the native object behind this interface stays
		/// alive.
		/// </summary>
		IntPtr I_ObjectAddress();

		TCoordRect BoundingRectangle();

		TCoordRect BoundingRectangleForSelection();

		TCoordRect BoundingRectangleForPainting();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable(TAdvPCBFileFormatVersion argVer);

		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		/// <summary>
		/// The angle crosses as an 8-byte double, and its unit and range are decided on the native
		/// side.
		/// </summary>
		void RotateBy(double argngle);

		void FlipXY(int argxis, TMirrorOperation argMirrOp);

		void Mirror(int argxis, TMirrorOperation argMirrOp);

		void SwapLayerPairs();

		void GraphicallyInvalidate();

		void BeginModify();

		void EndModify();

		void CancelModify();

		/// <summary>
		/// A StringBuilder marshaled as LPWStr gives the callee a wide-character buffer sized from
		/// the builder's Capacity, and the text written there is copied back on return. The
		/// capacity set before the call bounds how much the callee has room to write.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]StringBuilder argParams);

		int RequiredParamterSpace();

		void SetState_V7Layer(TV7_Layer argL);

		TV7_Layer GetState_V7Layer();

		TCoordRect BoundingRectangleChildren();

		/// <summary>
		/// The copy comes back typed as IPCB_Primitive. Casting it to a pad interface issues a
		/// fresh QueryInterface, which throws if the native copy does not support that interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();

		/// <summary>
		/// All eight arguments are passed in this exact order. Only argEnable is narrowed to a
		/// byte, while the uint, floats and ints pass at their own widths. Swapping two float
		/// arguments still compiles, but it changes what the native side receives.
		/// </summary>
		void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

		int GetState_XLocation();

		int GetState_YLocation();

		void SetState_XLocation(int argX);

		void SetState_YLocation(int argY);

		string GetState_PinDescriptorString();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsConnectedToPlane(TV6_Layer argLayer);

		void SetState_IsConnectedToPlane(TV6_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argValue);

		TPadMode GetState_Mode();

		void SetState_Mode(TPadMode argMode);

		int GetState_XSizeOnLayer(TV7_Layer argL);

		int GetState_YSizeOnLayer(TV7_Layer argL);

		TShape GetState_ShapeOnLayer(TV7_Layer argL);

		int GetState_XStackSizeOnLayer(TV7_Layer argL);

		int GetState_YStackSizeOnLayer(TV7_Layer argL);

		TShape GetState_StackShapeOnLayer(TV7_Layer argL);

		int GetState_TopXSize();

		int GetState_TopYSize();

		TShape GetState_TopShape();

		int GetState_BotXSize();

		int GetState_BotYSize();

		TShape GetState_BotShape();

		int GetState_MidXSize();

		int GetState_MidYSize();

		TShape GetState_MidShape();

		string GetState_SwapID_Pad();

		string GetState_SwapID_Part();

		string GetState_SwappedPadName();

		int GetState_OwnerPart_ID();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Plated();

		void SetState_BotShape(TShape argValue);

		void SetState_BotXSize(int argValue);

		void SetState_BotYSize(int argValue);

		void SetState_MidShape(TShape argValue);

		void SetState_MidXSize(int argValue);

		void SetState_MidYSize(int argValue);

		void SetState_TopShape(TShape argValue);

		void SetState_TopXSize(int argValue);

		void SetState_TopYSize(int argValue);

		void SetState_XStackSizeOnLayer(TV7_Layer argL, int argValue);

		void SetState_YStackSizeOnLayer(TV7_Layer argL, int argValue);

		void SetState_StackShapeOnLayer(TV7_Layer argL, TShape argValue);

		void SetState_SwapID_Pad(string argValue);

		void SetState_SwapID_Part(string argValue);

		void SetState_SwappedPadName(string argValue);

		void SetState_OwnerPart_ID(int argValue);

		void SetState_Plated([MarshalAs(UnmanagedType.I1)] bool argValue);

		int GetState_HoleSize();

		void SetState_HoleSize(int argValue);

		/// <summary>
		/// The rotation passes as a double in both directions, with no conversion applied on the
		/// managed side.
		/// </summary>
		double GetState_Rotation();

		void SetState_Rotation(double argValue);

		string GetState_Name();

		void SetState_Name(string argValue);

		int GetState_WidthOnLayer(TV6_Layer argL);

		TV7_PadCache GetState_Cache();

		void SetState_Cache(TV7_PadCache argValue);

		TExtendedDrillType GetState_DrillType();

		TExtendedHoleType GetState_HoleType();

		int GetState_HoleWidth();

		int GetState_XPadOffsetOnLayer(TV6_Layer argL);

		int GetState_YPadOffsetOnLayer(TV6_Layer argL);

		double GetState_HoleRotation();

		void SetState_DrillType(TExtendedDrillType argDrillType);

		void SetState_HoleType(TExtendedHoleType argHoleType);

		void SetState_HoleWidth(int argHoleWidth);

		void SetState_XPadOffsetOnLayer(TV6_Layer argL, int argXOffset);

		void SetState_YPadOffsetOnLayer(TV6_Layer argL, int argYOffset);

		void SetState_HoleRotation(double argHRotation);

		TCoordRect BoundingRectangleOnLayer(TV6_Layer argLayer);

		void RotateAroundXY(int argX, int argY, double argngle);

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsPadStack();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSurfaceMount();

		TPlaneConnectionStyle PlaneConnectionStyleForLayer(TV6_Layer argLayer);

		void InvalidateSizeShape();

		void ValidateSizeShape();

		void ReValidateSizeShape();

		void UpdateCache();

		void InvalidateCache();

		int GetState_JumperID();

		void SetState_JumperID(int argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsVirtualPin();

		/// <summary>
		/// A fresh interface pointer is returned on each call, and its runtime-callable wrapper
		/// holds a reference to it until released or collected.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerIterator DefinitionLayerIterator();

		void ClearStackSizeAndShapes();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_SolderMaskExpansionFromHoleEdge();

		void SetState_SolderMaskExpansionFromHoleEdge([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SolderMaskExpansionFromHoleEdgeWithRule();

		int GetState_HolePositiveTolerance();

		void SetState_HolePositiveTolerance(int argValue);

		int GetState_HoleNegativeTolerance();

		void SetState_HoleNegativeTolerance(int argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_PadViaTemplateLink GetState_TemplateLink();

		int GetState_CornerRadiusOnLayer(TV7_Layer argL);

		byte GetState_CRPercentageOnLayer(TV7_Layer argL);

		byte GetState_StackCRPctOnLayer(TV7_Layer argL);

		/// <summary>
		/// A byte value covers 0 to 255, so a caller casting a larger int wraps it in unchecked
		/// context. For example, 300 becomes 44.
		/// </summary>
		void SetState_StackCRPctOnLayer(TV7_Layer argL, byte argValue);

		/// <summary>
		/// The board is passed in as an interface pointer, so the iterator's results depend on the
		/// board given, not only on this pad.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerIterator StackLayerIterator([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

		int GetState_PinPackageLength();

		void SetState_PinPackageLength(int argValue);

		TDaisyChainStyle GetState_DaisyChainStyle();

		void SetState_DaisyChainStyle(TDaisyChainStyle argNewValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHoleSizeValid();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_SplitPlane GetProperty_SplitPlanes(TV7_Layer argIntPlaneLayer);

		void SetProperty_SplitPlanes(TV7_Layer argIntPlaneLayer, [MarshalAs(UnmanagedType.Interface)] IPCB_SplitPlane argSplitPlane);

		/// <summary>
		/// The returned BSTR's ownership passes to the caller. The marshaler converts it to a
		/// string and then frees it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_HoleString();

		int GetState_MaxXSignalLayers();

		int GetState_MaxYSignalLayers();

		int GetState_XPadOffsetAllLayers();

		void SetState_XPadOffsetAllLayers(int argNewValue);

		int GetState_YPadOffsetAllLayers();

		void SetState_YPadOffsetAllLayers(int argNewValue);

		int GetHoleXSize();

		int GetHoleYSize();

		ushort GetState_MultiLayerHighBits();

		void SetState_MultiLayerHighBits(ushort argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsHoleStraddling(TV7_Layer argLayer);

		void SetState_IsHoleStraddling(TV7_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_BoardRegion GetState_BoardRegion();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPadRemoved(TV7_Layer argLayer);

		void SetState_IsPadRemoved(TV7_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argValue);

		void RemoveUnusedPads([MarshalAs(UnmanagedType.I1)] bool argPreserveStartEnd);

		void RestoreUnusedPads();
	}

	/// <summary>
	/// The same slot rules apply as for IPCB_Pad3: after the IUnknown slots, members follow
	/// declaration order, and the Guid is the ID queried on a cast. Strings here are marked BStr
	/// explicitly, which matches the COM default, so they marshal the same way as the unmarked
	/// strings in the pad interface.
	/// </summary>
	[Guid("1005D875-FB71-4E97-A168-327B1D871EDB")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPCB_PadTemplate : RT_PCB.IPCB_PadViaTemplate {
		/// <summary>
		/// This slot belongs only to this interface's vtable. A same-named member on another
		/// interface is a separate slot and is reached only through that interface.
		/// </summary>
		TObjectId GetState_ObjectID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LibraryID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_TemplateID();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_RevisionID();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_PadViaTemplateLink GetState_ExternalLink();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_TemplateName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_TemplateDescription();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Internal();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_RemoveUnused();

		int GetState_PrimLinkCount();

		/// <summary>
		/// For each template setter, the marshaler allocates a BSTR for the call and frees it after
		/// the native side returns. Nothing is copied back.
		/// </summary>
		void SetState_LibraryID([In] [MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetState_TemplateID([In] [MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetState_RevisionID([In] [MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetState_TemplateName([In] [MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetState_TemplateDescription([In] [MarshalAs(UnmanagedType.BStr)]string argValue);

		void SetState_Internal([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_RemoveUnused([MarshalAs(UnmanagedType.I1)] bool argValue);

		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_PadViaTemplateLink CreateTemplateLink();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFullTemplateID();

		/// <summary>
		/// argPrimitive is passed as an IPCB_Primitive pointer, so the marshaler queries the
		/// argument for that interface. An object lacking it fails before the native call runs.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool HasLocalChanges([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ObjectIDString();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsBackdrill();

		/// <summary>
		/// The new primitive comes back typed as IPCB_Primitive, so reaching pad members needs a
		/// cast and the QueryInterface behind it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive CreatePrimitive();

		void CopyTo([MarshalAs(UnmanagedType.Interface)] IPCB_PadViaTemplate argDest, TCopyMode argCopyMode);
	}
}
