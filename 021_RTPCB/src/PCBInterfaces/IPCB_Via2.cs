/*
 * Declares a COM-visible, IUnknown-based interface for reading and changing a via on a board. It
 * covers general primitive state first: board, layer, selection and flag bits, links to net,
 * component, polygon, coordinate and dimension, bounding rectangles, geometric transforms and
 * modify calls. Via-specific state follows: location, layer span, hole and pad sizes, tolerances,
 * plane connections and split planes. Callers bind to these methods by vtable slot, so the order
 * of the declarations is the binary contract. Boolean members cross as single bytes and
 * interface-typed members as COM interface pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
using RT_PCB;
namespace PCBInterfaces
{
	/// <summary>
	/// The Guid is the interface identifier that QueryInterface matches, so changing it makes
	/// existing queries for this interface fail even if every member stays the same.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("5A6097B2-130C-4611-982B-E7DFF6AA4941")]
	public interface IPCB_Via2 : IPCB_Via, IPCB_Primitive
	{
		/// <summary>
		/// The returned pointer is wrapped in a runtime callable wrapper, and a null pointer
		/// arrives as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();
		TObjectId GetState_ObjectID();
		TV6_Layer GetState_Layer();
		/// <summary>
		/// Each I1 attribute marshals bool as one byte, with nonzero read as true. Removing it
		/// falls back to the four-byte BOOL default and changes how many bytes cross the call for
		/// that argument or result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();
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
		/// <summary>
		/// This flag has a getter only, unlike the paired Get/Set members around it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
		void SetState_Layer(TV6_Layer argLayer);
		/// <summary>
		/// These strings carry no MarshalAs attribute, so they use the COM interop default string
		/// type, and the marshaler converts and frees the returned native strings.
		/// </summary>
		string GetState_ObjectIDString();
		string GetState_Identifier();
		string GetState_DescriptorString();
		string GetState_DetailString();
		string GetState_UniqueId();
		string GetState_Handle();
		/// <summary>
		/// [In] copies the string toward the callee only, so nothing the native side does to the
		/// buffer flows back.
		/// </summary>
		void SetState_UniqueID([In] string argValue);
		/// <summary>
		/// The index is a 16-bit unsigned value, so it can only hold 0 to 65535. The union index
		/// below is a full int.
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
		void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
		void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
		void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
		void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
		void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
		/// <summary>
		/// The address comes back as a bare IntPtr with no marshaling or reference counting, so the
		/// runtime does not track what it points to.
		/// </summary>
		IntPtr I_ObjectAddress();
		/// <summary>
		/// The three rectangle methods return TCoordRect by value, so changing a returned rectangle
		/// does not affect the object.
		/// </summary>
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
		void RotateBy(double argngle);
		void FlipXY(int argxis, TMirrorOperation argMirrOp);
		void Mirror(int argxis, TMirrorOperation argMirrOp);
		void SwapLayerPairs();
		void GraphicallyInvalidate();
		void BeginModify();
		void EndModify();
		void CancelModify();
		/// <summary>
		/// The marshaler hands the callee a wide-character buffer sized from the StringBuilder's
		/// capacity and copies the written text back afterwards. The capacity therefore has to be
		/// set before the call.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
		int RequiredParamterSpace();
		void SetState_V7Layer(TV7_Layer argL);
		TV7_Layer GetState_V7Layer();
		TCoordRect BoundingRectangleChildren();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();
		/// <summary>
		/// All eight preview values are positional, with a packed uint colour and float opacity and
		/// scales, so argument order must match the native slot exactly.
		/// </summary>
		void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
		// Via   -----------  starting here
		TPadMode GetState_Mode();
		int GetState_XLocation();
		int GetState_YLocation();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsConnectedToPlane(TV6_Layer argLayer);
		TV7_Layer GetState_LowLayer();
		TV7_Layer GetState_HighLayer();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerObject GetState_StartLayer();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerObject GetState_StopLayer();
		/// <summary>
		/// Sizes, tolerances and locations are plain ints. Their unit is whatever the native side
		/// uses, and no scaling happens in the marshaling.
		/// </summary>
		int GetState_HoleSize();
		int GetState_Size();
		int GetState_SizeOnLayer(TV7_Layer argLayer);
		int GetState_StackSizeOnLayer(TV7_Layer argLayer);
		TShape GetState_ShapeOnLayer(TV7_Layer argLayer);
		TV7_PadCache GetState_Cache();
		TDrillLayerPairType GetState_DrillLayerPairType();
		void SetState_Mode(TPadMode argMode);
		void SetState_XLocation(int argX);
		void SetState_YLocation(int argY);
		void SetState_LowLayer(TV7_Layer argL);
		void SetState_HighLayer(TV7_Layer argL);
		/// <summary>
		/// This setter writes the per-layer flag read by GetState_IsConnectedToPlane and takes the
		/// same TV6_Layer key.
		/// </summary>
		void SetState_IsConnectedToPlane(TV6_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_HoleSize(int argValue);
		void SetState_Size(int argSize);
		/// <summary>
		/// Per-layer sizes are keyed by a TV7_Layer argument. The single-value Size setter above
		/// takes no layer.
		/// </summary>
		void SetState_SizeOnLayer(TV7_Layer argLayer, int argSize);
		void SetState_StackSizeOnLayer(TV7_Layer argLayer, int argSize);
		void SetState_Cache(TV7_PadCache argValue);
		void SetState_DrillLayerPairType(TDrillLayerPairType argValue);
		TPlaneConnectionStyle PlaneConnectionStyleForLayer(TV6_Layer argLayer);
		/// <summary>
		/// The angle crosses as a double and the centre as two ints, in that order.
		/// </summary>
		void RotateAroundXY(int argX, int argY, double argngle);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IntersectLayer(TV7_Layer argLayer);
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerIterator DefinitionLayerIterator();
		void ClearStackSizes();
		int GetState_Height();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_SolderMaskExpansionFromHoleEdge();
		void SetState_SolderMaskExpansionFromHoleEdge([MarshalAs(UnmanagedType.I1)] bool argValue);
		int GetState_HolePositiveTolerance();
		void SetState_HolePositiveTolerance(int argValue);
		int GetState_HoleNegativeTolerance();
		void SetState_HoleNegativeTolerance(int argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_PadViaTemplateLink GetState_TemplateLink();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsBackdrill();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_SplitPlane GetProperty_SplitPlanes(TV7_Layer argIntPlaneLayer);
		void SetProperty_SplitPlanes(TV7_Layer argIntPlaneLayer, [MarshalAs(UnmanagedType.Interface)] IPCB_SplitPlane argSplitPlane);
		TV7_Layer TopSideLayer();
		TV7_Layer BottomSideLayer();
		void ReValidateSizes();
		int MaskExpansion(TV7_Layer argMaskLayer);
		[return: MarshalAs(UnmanagedType.I1)]
		bool HasMaskExpansion(TV7_Layer argMaskLayer);
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerIterator StackLayerIterator([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHoleSizeValid();
		/// <summary>
		/// The high bits cross as a 16-bit unsigned value, with no widening or masking applied by
		/// the interface.
		/// </summary>
		ushort GetState_MultiLayerHighBits();
		void SetState_MultiLayerHighBits(ushort argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsHoleStraddling(TV7_Layer argLayer);
		/// <summary>
		/// This setter writes the per-layer straddling flag read by the getter above, with the
		/// layer as the key.
		/// </summary>
		void SetState_IsHoleStraddling(TV7_Layer argLayer, [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_BoardRegion GetState_BoardRegion();
		/// <summary>
		/// argPreserveStartEnd is marshaled as one byte like the other boolean parameters.
		/// </summary>
		void RemoveUnusedPads([MarshalAs(UnmanagedType.I1)] bool argPreserveStartEnd);
		void RestoreUnusedPads();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_DrillLayerPair GenerateDrillLayerPair();
		/// <summary>
		/// The delay is returned directly as a double. As the last declared slot, this is where new
		/// members can be added without moving the slot of any existing one.
		/// </summary>
		double GetState_Delay();
	}
}
