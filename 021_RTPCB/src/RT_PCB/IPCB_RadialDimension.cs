/*
 * Declares the COM interface through which .NET code drives a radial dimension object that lives
 * on the native side. There is no logic here: each member maps to one slot of the native object's
 * vtable. The members cover common primitive state (board, layer, selection and enable flags,
 * links to net, component, polygon, coordinate and dimension), geometry and child-group
 * operations, the dimension's text, arrow and extension settings, and accessors for its text and
 * track sub-objects. Callers get an instance by casting a COM object to this interface. That cast
 * uses the interface's GUID, and every call after it follows the vtable layout fixed by this
 * declaration.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
namespace RT_PCB
{

	/// <summary>
	/// InterfaceIsIUnknown exposes the interface as a plain IUnknown-derived vtable with no
	/// IDispatch, so the native side finds each method only by its position. Inserting, removing or
	/// reordering any member below shifts every later slot and sends calls to the wrong native
	/// method. The GUID is the interface identifier used when a COM object is cast to this type.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("CADDCB7F-EB42-422C-8042-8AB8B7D59279")]
	public interface IPCB_RadialDimension : IPCB_Dimension
	{
		/// <summary>
		/// COM interop builds this interface's vtable only from the members declared in it. For
		/// that reason the base-interface members appear again here, in the same order, before the
		/// radial-dimension members.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		TObjectId GetState_ObjectID();

		TV6_Layer GetState_Layer();

		/// <summary>
		/// UnmanagedType.I1 sends the bool as a single byte, zero or nonzero, instead of the
		/// default wider COM boolean. Every boolean return and parameter in this interface carries
		/// the same attribute, and the byte size must match what the native method reads or writes.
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
		/// Unlike the flags above it, this flag has no setter in the interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();

		/// <summary>
		/// The board and layer setters come after the block of getters because the vtable order,
		/// not any grouping by property, fixes where each member is declared.
		/// </summary>
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

		void SetState_Layer(TV6_Layer argLayer);

		/// <summary>
		/// Strings without a MarshalAs attribute in a COM interface marshal as BSTR by default. The
		/// marshaler copies each returned BSTR into a managed string and frees the native one, so
		/// callers hold no native memory.
		/// </summary>
		string GetState_ObjectIDString();

		string GetState_Identifier();

		string GetState_DescriptorString();

		string GetState_DetailString();

		string GetState_UniqueId();

		string GetState_Handle();

		/// <summary>
		/// [In] makes the string flow one way only, from managed to native. Changes the native side
		/// makes to the buffer are not copied back.
		/// </summary>
		void SetState_UniqueID([In] string argValue);

		/// <summary>
		/// The index is an unsigned 16-bit value, so it ranges from 0 to 65535. A larger int must
		/// be narrowed by the caller before the call, and that narrowing wraps in an unchecked
		/// context.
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
		/// An interface-typed return arrives as a COM pointer and is wrapped in a runtime callable
		/// wrapper. A null native pointer comes back as null, so callers should test these results
		/// before use.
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
		/// The address comes back as a raw IntPtr. The marshaler and the garbage collector do not
		/// track it, and it stays valid only as long as the native object does.
		/// </summary>
		IntPtr I_ObjectAddress();

		/// <summary>
		/// The rectangle struct is returned by value. Its field layout must match the native struct
		/// exactly, or the values are misread.
		/// </summary>
		TCoordRect BoundingRectangle();

		TCoordRect BoundingRectangleForSelection();

		TCoordRect BoundingRectangleForPainting();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();

		/// <summary>
		/// The answer depends on the file-format version passed in, so the same object can be
		/// saveable for one version and not for another.
		/// </summary>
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
		/// A StringBuilder marshaled as LPWStr passes a writable wide-character buffer whose size
		/// is the builder's capacity. The native side writes into it and the text is copied back,
		/// so the capacity must be large enough before the call.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

		int RequiredParamterSpace();

		void SetState_V7Layer(TV7_Layer argL);

		TV7_Layer GetState_V7Layer();

		TCoordRect BoundingRectangleChildren();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();

		/// <summary>
		/// Eight positional arguments travel in this exact order and with these exact types: a
		/// one-byte bool, a uint, two floats, two ints and two more floats. Swapping two arguments
		/// of the same type compiles without error but sends wrong values.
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
		/// A child is looked up by an integer position together with an object id. The returned
		/// wrapper is null when the native side returns no object.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);

		int GetPrimitiveCount(TObjectSet argObjectSet);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_XSizeYSize();

		[return: MarshalAs(UnmanagedType.I1)]
		bool FastSetState_XSizeYSize();

		void SetState_LayersUsedArray();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_GroupIterator GroupIterator_Create();

		/// <summary>
		/// The iterator is passed by reference, as a pointer to the caller's interface pointer. The
		/// native side can therefore replace or clear the caller's variable, and callers should not
		/// reuse the old reference after this call.
		/// </summary>
		void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);

		void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

		void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive ReplicateWithChildren();

		/// <summary>
		/// The dimension-specific members start here. The getters run first, then the setters in
		/// the same property order, then the text-movement and reference-list operations.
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
		/// The text value is a single-precision float, unlike the integer sizes and positions
		/// around it. Fractional digits beyond float precision do not survive a round trip through
		/// the setter and getter.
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
		/// References are read and written one at a time by integer index, while the count comes
		/// from a separate call. A caller that walks the list makes one crossing per element plus
		/// one for the count.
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

		/// <summary>
		/// Writing a reference takes the index and the struct value. The struct is copied across by
		/// value, so later changes to the caller's copy do not reach the native object.
		/// </summary>
		void SetState_References(int argI, TDimensionReference argValue);

		void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);

		void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);

		void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);

		void SetState_FontName(string argFontName);

		void MoveTextByXY(int argX, int argY);

		void MoveTextToXY(int argX, int argY);

		void RotateAroundXY(int argX, int argY, double argngle);

		void References_Add(TDimensionReference argr);

		void References_Delete(int argIndex);

		void References_DeleteLast();

		/// <summary>
		/// The lookup takes a primitive and an extra integer and returns an int index. The
		/// primitive crosses as a COM interface pointer.
		/// </summary>
		int References_IndexOf([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP, int argIndex);

		[return: MarshalAs(UnmanagedType.I1)]
		bool References_Validate();

		void ResetPrefixIfNeeded();

		/// <summary>
		/// The angle step is a double, passed and returned by value.
		/// </summary>
		double GetState_AngleStep();

		void SetState_AngleStep(double argValue);

		/// <summary>
		/// These accessors hand out the dimension's own text and track sub-objects as interface
		/// wrappers. Changes made through them act on the native sub-objects themselves. Any of
		/// them can come back null if the native side returns a null pointer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Text Text();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Arrow_Track1();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Arrow_Track2();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Line1_Track();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Track Line2_Track();
	}
}
