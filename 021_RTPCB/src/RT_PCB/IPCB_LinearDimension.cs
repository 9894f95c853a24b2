/*
 * Declares the COM contract through which managed code drives a native linear dimension object,
 * using an IUnknown vtable with no IDispatch. Calls bind by vtable position, not by name. That is
 * why the members of the three base interfaces are declared again here: .NET COM interop does not
 * place inherited interface methods in a derived interface's vtable. Most members are
 * GetState_/SetState_ pairs that move one property across the boundary, with booleans forced to
 * one byte and object references passed as interface pointers. The later members add dimension
 * text, arrow, extension and reference data, and return the Text and Track objects tied to the
 * dimension.
 */
using System.Runtime.InteropServices;
using System;
using System.Text;
using Basic;
namespace RT_PCB
{
	/// <summary>
	/// ComVisible plus an explicit Guid fixes the interface ID that QueryInterface is asked for.
	/// Changing the Guid, or the order of any declaration below, breaks binding to the native
	/// object.
	/// </summary>
	[ComVisible(true)]
	[Guid("4461565C-6AF0-42A0-8DED-25DFDFFF00E9")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_LinearDimension : RT_PCB.IPCB_Dimension, RT_PCB.IPCB_Group, RT_PCB.IPCB_Primitive
	{
		/// <summary>
		/// Slot order starts here, straight after the three IUnknown methods, so inserting,
		/// removing or moving any declaration shifts every later slot. No method carries
		/// PreserveSig, so each one maps to a native call returning an HRESULT, with the declared
		/// return value as a trailing out parameter. A failing HRESULT surfaces in the caller as an
		/// exception.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		TObjectId GetState_ObjectID();

		TV6_Layer GetState_Layer();

		/// <summary>
		/// UnmanagedType.I1 marshals the bool as a single byte instead of the default four-byte
		/// Win32 BOOL. Every bool return and bool argument in this interface carries the same
		/// attribute, so all of them cross as one byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();

		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();

		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

		/// <summary>
		/// argIndex passes through as a plain 32-bit int; nothing on the managed side checks its
		/// range.
		/// </summary>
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
		/// The board travels as an interface pointer, so the native object receives a reference to
		/// the caller's board object.
		/// </summary>
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

		void SetState_Layer(TV6_Layer argLayer);

		/// <summary>
		/// String returns have no MarshalAs, so the COM interop default, BSTR, applies: the native
		/// side must return a BSTR, which the marshaller copies into a managed string and then
		/// frees.
		/// </summary>
		string GetState_ObjectIDString();

		string GetState_Identifier();

		string GetState_DescriptorString();

		string GetState_DetailString();

		string GetState_UniqueId();

		string GetState_Handle();

		/// <summary>
		/// [In] makes the string one-way, caller to callee, which is also the default for string
		/// parameters.
		/// </summary>
		void SetState_UniqueID([In()] string argValue);

		/// <summary>
		/// The index is a 16-bit unsigned value (0 to 65535); a larger int cannot be passed without
		/// the caller narrowing it first.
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
		/// Interface returns arrive wrapped as runtime callable wrappers, and a null native pointer
		/// arrives as null.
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

		void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

		void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

		void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

		void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

		void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

		/// <summary>
		/// Returns a raw native address as IntPtr with no marshalling, wrapper or lifetime tracking
		/// attached.
		/// </summary>
		System.IntPtr I_ObjectAddress();

		Basic.TCoordRect BoundingRectangle();

		Basic.TCoordRect BoundingRectangleForSelection();

		Basic.TCoordRect BoundingRectangleForPainting();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable(TAdvPCBFileFormatVersion argVer);

		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		void RotateBy(System.Double argngle);

		void FlipXY(int argxis, RT_PCB.TMirrorOperation argMirrOp);

		void Mirror(int argxis, RT_PCB.TMirrorOperation argMirrOp);

		void SwapLayerPairs();

		void GraphicallyInvalidate();

		void BeginModify();

		void EndModify();

		void CancelModify();

		/// <summary>
		/// The StringBuilder marshalled as LPWStr hands the callee a writable UTF-16 buffer sized
		/// from the builder's capacity, and the text is copied back afterwards. The builder
		/// therefore needs enough capacity before the call.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

		int RequiredParamterSpace();

		void SetState_V7Layer(Basic.TV7_Layer argL);

		Basic.TV7_Layer GetState_V7Layer();

		Basic.TCoordRect BoundingRectangleChildren();

		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive Replicate();

		/// <summary>
		/// Eight arguments in a fixed order: a one-byte flag, a 32-bit colour, a float, two ints
		/// and three floats. The native signature must match this order and these sizes exactly.
		/// </summary>
		void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, System.UInt32 argColor, System.Single argOpacity, int argz, int argHeight, System.Single argsx, System.Single argsy, System.Single argSZ);

		int GetState_XLocation();

		int GetState_YLocation();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PrimitiveLock();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_LayerUsed(TV6_Layer argL);

		void SetState_XLocation(int argX);

		void SetState_YLocation(int argY);

		void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_LayerUsed(TV6_Layer argL, [MarshalAs(UnmanagedType.I1)] bool argValue);

		void FreePrimitives();

		/// <summary>
		/// The index and object kind pass straight through; nothing on the managed side checks the
		/// index against GetPrimitiveCount.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive GetPrimitiveAt(int argI, RT_PCB.TObjectId argObjectId);

		int GetPrimitiveCount(RT_PCB.TObjectSet argObjectSet);

		/// <summary>
		/// Takes no arguments and returns only a one-byte bool; the same holds for the Fast variant
		/// below.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_XSizeYSize();

		[return: MarshalAs(UnmanagedType.I1)]
		bool FastSetState_XSizeYSize();

		void SetState_LayersUsedArray();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_GroupIterator GroupIterator_Create();

		/// <summary>
		/// ref makes the argument in/out: the callee receives the current pointer and may write a
		/// different pointer, or null, back into the caller's variable.
		/// </summary>
		void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);

		void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

		void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive ReplicateWithChildren();

		/// <summary>
		/// Dimension-specific members begin here. They are bound by vtable position just like the
		/// members above.
		/// </summary>
		RT_PCB.TDimensionKind GetState_DimensionKind();

		int GetState_TextX();

		int GetState_TextY();

		int GetState_X1Location();

		int GetState_Y1Location();

		int GetState_Size();

		int GetState_LineWidth();

		int GetState_TextHeight();

		int GetState_TextWidth();

		int GetState_TextFont();

		int GetState_TextLineWidth();

		RT_PCB.TDimensionTextPosition GetState_TextPosition();

		int GetState_TextGap();

		string GetState_TextFormat();

		RT_PCB.TDimensionUnit GetState_TextDimensionUnit();

		int GetState_TextPrecision();

		string GetState_TextPrefix();

		string GetState_TextSuffix();

		/// <summary>
		/// float here and System.Single in the setter are the same 32-bit type, so the value
		/// round-trips without conversion.
		/// </summary>
		float GetState_TextValue();

		int GetState_ArrowSize();

		int GetState_ArrowLineWidth();

		int GetState_ArrowLength();

		RT_PCB.TDimensionArrowPosition GetState_ArrowPosition();

		int GetState_ExtensionOffset();

		int GetState_ExtensionLineWidth();

		int GetState_ExtensionPickGap();

		RT_PCB.TUnitStyle GetState_Style();

		/// <summary>
		/// References are read one index at a time. argI is not checked against
		/// GetState_References_Count on the managed side.
		/// </summary>
		RT_PCB.TDimensionReference GetState_References(int argI);

		int GetState_References_Count();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UseTTFonts();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Bold();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Italic();

		string GetState_FontName();

		void SetState_DimensionKind(RT_PCB.TDimensionKind argValue);

		void SetState_TextX(int argValue);

		void SetState_TextY(int argValue);

		void SetState_X1Location(int argValue);

		void SetState_Y1Location(int argValue);

		void SetState_Size(int argValue);

		void SetState_LineWidth(int argValue);

		void SetState_TextHeight(int argValue);

		void SetState_TextWidth(int argValue);

		void SetState_TextFont(int argValue);

		void SetState_TextLineWidth(int argValue);

		void SetState_TextPosition(RT_PCB.TDimensionTextPosition argValue);

		void SetState_TextGap(int argValue);

		void SetState_TextFormat(string argValue);

		void SetState_TextDimensionUnit(RT_PCB.TDimensionUnit argValue);

		void SetState_TextPrecision(int argValue);

		void SetState_TextPrefix(string argValue);

		void SetState_TextSuffix(string argValue);

		void SetState_TextValue(System.Single argValue);

		void SetState_ArrowSize(int argValue);

		void SetState_ArrowLineWidth(int argValue);

		void SetState_ArrowLength(int argValue);

		void SetState_ArrowPosition(RT_PCB.TDimensionArrowPosition argValue);

		void SetState_ExtensionOffset(int argValue);

		void SetState_ExtensionLineWidth(int argValue);

		void SetState_ExtensionPickGap(int argValue);

		void SetState_Style(RT_PCB.TUnitStyle argValue);

		void SetState_References(int argI, RT_PCB.TDimensionReference argValue);

		void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);

		void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);

		void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);

		void SetState_FontName(string argFontName);

		void MoveTextByXY(int argX, int argY);

		void MoveTextToXY(int argX, int argY);

		void RotateAroundXY(int argX, int argY, System.Double argngle);

		void References_Add(RT_PCB.TDimensionReference argr);

		void References_Delete(int argIndex);

		void References_DeleteLast();

		int References_IndexOf([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP, int argIndex);

		/// <summary>
		/// Returns the result as a one-byte bool, like every other bool in this interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool References_Validate();

		void ResetPrefixIfNeeded();

		System.Double GetState_Angle();

		void SetState_Angle(System.Double argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Text Text();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Arrow1_Track1();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Arrow1_Track2();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Arrow2_Track1();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Arrow2_Track2();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Line_Track1();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Line_Track2();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Extension1_Track();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Extension2_Track();
	}
}
