/*
 * Declares, for COM interop, the method table of a native linear diameter dimension object, so
 * managed code can read and change its state through getter and setter pairs, move and transform
 * it, manage the primitives it groups and its reference list, and reach its text and track parts.
 * Nothing is implemented here; the runtime wraps the native object and dispatches each call by
 * slot position, which follows declaration order. Marshalling attributes fix the native shape of
 * each argument: booleans as one byte, object results as COM interface pointers, and plain strings
 * by the interop default.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
	/// <summary>
	/// The Guid is the interface ID the runtime asks the native object for when casting to this
	/// type. With InterfaceIsIUnknown, slots start right after the three IUnknown methods. Slots
	/// come only from the members declared in this body, not from the listed base interfaces.
	/// Adding, removing or reordering any member below shifts every later slot, so calls land on
	/// the wrong native method.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("4B003B2D-F8D5-4CF2-A7B0-1B72276CA08C")]
	public interface IPCB_LinearDiameterDimension : IPCB_LinearDimension, IPCB_Dimension, IPCB_Group, IPCB_Primitive
	{
		/// <summary>
		/// An Interface return is a COM pointer that the runtime wraps in a managed object. That
		/// object forwards later calls to the native instance.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		TObjectId GetState_ObjectID();

		TV6_Layer GetState_Layer();

		/// <summary>
		/// Without I1, a bool on a COM interface marshals as a two-byte VARIANT_BOOL. I1 makes it a
		/// single byte, so the native side must use a one-byte boolean. Every bool getter and
		/// setter in this interface relies on the same choice.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();

		/// <summary>
		/// The setter carries the same one-byte rule on its argument. A size mismatch here corrupts
		/// the value the native side reads.
		/// </summary>
		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();

		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

		/// <summary>
		/// argIndex picks which selection memory slot is read. Its valid range is set by the native
		/// side.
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
		/// Takes the board as a COM interface pointer, matching the marshalling of GetState_Board.
		/// </summary>
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

		void SetState_Layer(TV6_Layer argLayer);

		/// <summary>
		/// Strings with no MarshalAs attribute use the COM interface default, which is a BSTR. The
		/// runtime allocates and frees that native copy.
		/// </summary>
		string GetState_ObjectIDString();

		string GetState_Identifier();

		string GetState_DescriptorString();

		string GetState_DetailString();

		string GetState_UniqueId();

		string GetState_Handle();

		/// <summary>
		/// [In] marshals the string toward the native side only. Changes made there are not copied
		/// back.
		/// </summary>
		void SetState_UniqueID([In] string argValue);

		/// <summary>
		/// The index is a 16-bit unsigned value, so it holds 0 through 65535. SetState_Index takes
		/// the same type.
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
		/// Comes back as a raw IntPtr. The runtime neither marshals it nor tracks the lifetime of
		/// what it points to.
		/// </summary>
		IntPtr I_ObjectAddress();

		/// <summary>
		/// The rectangle struct is returned by value. Its managed layout must match the native one
		/// field for field.
		/// </summary>
		Basic.TCoordRect BoundingRectangle();

		Basic.TCoordRect BoundingRectangleForSelection();

		Basic.TCoordRect BoundingRectangleForPainting();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();

		/// <summary>
		/// The file format version is passed in, so the answer can differ from one version to
		/// another.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable(TAdvPCBFileFormatVersion argVer);

		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		/// <summary>
		/// argngle is a double, unlike the integer coordinates taken by MoveByXY and MoveToXY.
		/// </summary>
		void RotateBy(double argngle);

		void FlipXY(int argxis, TMirrorOperation argMirrOp);

		void Mirror(int argxis, TMirrorOperation argMirrOp);

		void SwapLayerPairs();

		void GraphicallyInvalidate();

		/// <summary>
		/// BeginModify, EndModify and CancelModify take no arguments and return nothing. Any
		/// ordering between them is kept by the native object, not by this declaration.
		/// </summary>
		void BeginModify();

		void EndModify();

		void CancelModify();

		/// <summary>
		/// A StringBuilder marshalled as LPWStr goes over as a writable UTF-16 buffer. Its capacity
		/// must be set large enough before the call, because the native side cannot grow it.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

		int RequiredParamterSpace();

		void SetState_V7Layer(Basic.TV7_Layer argL);

		Basic.TV7_Layer GetState_V7Layer();

		Basic.TCoordRect BoundingRectangleChildren();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();

		/// <summary>
		/// Only the first argument needs an attribute. The uint, float and int arguments already
		/// have the same layout in native code and pass through unchanged.
		/// </summary>
		void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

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
		/// The primitive is picked by a position together with a single object id. The matching
		/// count below takes a whole object set instead.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);

		/// <summary>
		/// TObjectSet is a set type, so one call can count several object kinds at once.
		/// </summary>
		int GetPrimitiveCount(TObjectSet argObjectSet);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_XSizeYSize();

		[return: MarshalAs(UnmanagedType.I1)]
		bool FastSetState_XSizeYSize();

		void SetState_LayersUsedArray();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_GroupIterator GroupIterator_Create();

		/// <summary>
		/// The iterator is passed by ref, so the native side can replace or clear the caller's
		/// variable. Re-read that variable after the call.
		/// </summary>
		void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);

		void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

		void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive ReplicateWithChildren();

		/// <summary>
		/// From here the members cover dimension state: kind, text placement and format, arrows,
		/// extension lines, fonts and the reference list. They keep the same getter and setter slot
		/// order.
		/// </summary>
		TDimensionKind GetState_DimensionKind();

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

		TDimensionTextPosition GetState_TextPosition();

		int GetState_TextGap();

		string GetState_TextFormat();

		TDimensionUnit GetState_TextDimensionUnit();

		int GetState_TextPrecision();

		string GetState_TextPrefix();

		string GetState_TextSuffix();

		/// <summary>
		/// The text value is a single-precision float, about seven significant digits. It is not a
		/// double like the Angle and rotation members.
		/// </summary>
		float GetState_TextValue();

		int GetState_ArrowSize();

		int GetState_ArrowLineWidth();

		int GetState_ArrowLength();

		TDimensionArrowPosition GetState_ArrowPosition();

		int GetState_ExtensionOffset();

		int GetState_ExtensionLineWidth();

		int GetState_ExtensionPickGap();

		TUnitStyle GetState_Style();

		/// <summary>
		/// References are read and written by integer position. TDimensionReference travels by
		/// value, so its layout must match the native one.
		/// </summary>
		TDimensionReference GetState_References(int argI);

		int GetState_References_Count();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UseTTFonts();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Bold();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Italic();

		string GetState_FontName();

		void SetState_DimensionKind(TDimensionKind argValue);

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

		void SetState_TextPosition(TDimensionTextPosition argValue);

		void SetState_TextGap(int argValue);

		void SetState_TextFormat(string argValue);

		void SetState_TextDimensionUnit(TDimensionUnit argValue);

		void SetState_TextPrecision(int argValue);

		void SetState_TextPrefix(string argValue);

		void SetState_TextSuffix(string argValue);

		void SetState_TextValue(float argValue);

		void SetState_ArrowSize(int argValue);

		void SetState_ArrowLineWidth(int argValue);

		void SetState_ArrowLength(int argValue);

		void SetState_ArrowPosition(TDimensionArrowPosition argValue);

		void SetState_ExtensionOffset(int argValue);

		void SetState_ExtensionLineWidth(int argValue);

		void SetState_ExtensionPickGap(int argValue);

		void SetState_Style(TUnitStyle argValue);

		void SetState_References(int argI, TDimensionReference argValue);

		void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);

		void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);

		void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);

		void SetState_FontName(string argFontName);

		void MoveTextByXY(int argX, int argY);

		void MoveTextToXY(int argX, int argY);

		/// <summary>
		/// Unlike RotateBy, this rotates about a given point, argX and argY, with the angle as a
		/// double.
		/// </summary>
		void RotateAroundXY(int argX, int argY, double argngle);

		void References_Add(TDimensionReference argr);

		void References_Delete(int argIndex);

		void References_DeleteLast();

		/// <summary>
		/// The search takes both a primitive and an int, so a match depends on the native side's
		/// use of the second argument.
		/// </summary>
		int References_IndexOf([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP, int argIndex);

		[return: MarshalAs(UnmanagedType.I1)]
		bool References_Validate();

		void ResetPrefixIfNeeded();

		double GetState_Angle();

		void SetState_Angle(double argValue);

		/// <summary>
		/// This and the track getters below each return a COM pointer to one sub-part of the
		/// dimension. Each pointer is wrapped like any other interface result.
		/// </summary>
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

		/// <summary>
		/// This is the last slot. New members can only be added after it without breaking the slot
		/// order.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Extension2_Track();
	}
}
