/*
 * Declares the COM interface through which managed code reaches a native dimension object. It
 * covers the object's state flags, layer and owner links, moving and transforming it, handling it
 * as a group of child primitives, and its dimension text, arrow, extension-line and reference
 * settings. Every member is a direct vtable call into the native implementation and no managed
 * logic runs here. Ranges, nulls and call order are therefore enforced, if at all, on the native
 * side. Booleans cross the boundary as single bytes and object links as COM interface pointers.
 */
namespace RT_PCB
{
	/// <summary>
	/// The Guid is the interface identifier the runtime uses when it queries the native object, so
	/// changing it makes casts to this interface fail. InterfaceIsIUnknown means calls go straight
	/// through vtable slots in declaration order, with no IDispatch layer. Inserting, removing or
	/// reordering a member shifts every later slot and calls the wrong native method.
	/// </summary>
	[global::System.Runtime.InteropServices.Guid("32A31CAB-9AAE-4681-9FAF-5598575F7384")]
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_OriginalDimension : IPCB_Dimension, IPCB_Group, IPCB_Primitive
	{
		/// <summary>
		/// UnmanagedType.Interface wraps the returned native interface pointer in a runtime
		/// callable wrapper. A null native pointer arrives as null, so check the result before use.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		/// <summary>
		/// TObjectId is returned by value with no MarshalAs, so its size and layout must match the
		/// native return type or the result is misread.
		/// </summary>
		TObjectId GetState_ObjectID();

		TV6_Layer GetState_Layer();

		/// <summary>
		/// I1 makes the native result a one-byte boolean, where any nonzero byte reads as true.
		/// Default bool marshaling would instead read a four-byte Win32 BOOL, including three bytes
		/// the native side never set.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Selected();

		/// <summary>
		/// The same one-byte encoding applies on the way in: true is sent as 1 and false as 0.
		/// Every bool parameter and return in this interface carries this attribute, so a new bool
		/// member needs it too.
		/// </summary>
		void SetState_Selected([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsPreRoute();

		void SetState_IsPreRoute([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

		/// <summary>
		/// The flag is addressed by a 32-bit argIndex, and the matching setter below takes the same
		/// index. Nothing on the managed side limits the index, so any range rule for it lives in
		/// the native implementation.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_InSelectionMemory(int argIndex);

		void SetState_InSelectionMemory(int argIndex, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_PadCacheRobotFlag();

		void SetState_PadCacheRobotFlag([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Enabled();

		void SetState_Enabled([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// The _Direct and v-suffixed Enabled variants each have their own getter and setter slot.
		/// Nothing in this interface links them to GetState_Enabled, so how they combine is decided
		/// natively.
		/// </summary>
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

		/// <summary>
		/// GetState_IsElectricalPrim is read-only here; this interface has no matching setter slot.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();

		/// <summary>
		/// The board, net, component, polygon, coordinate and dimension setters all hand an
		/// interface pointer to native code. Passing null sends a null pointer, and what the native
		/// side does with it is not defined by this declaration.
		/// </summary>
		void SetState_Board([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);

		void SetState_Layer(TV6_Layer argLayer);

		/// <summary>
		/// Strings returned from COM interface methods without MarshalAs are marshaled as BSTR by
		/// default. The marshaler copies the text into a managed string and frees the native BSTR.
		/// </summary>
		string GetState_ObjectIDString();

		string GetState_Identifier();

		string GetState_DescriptorString();

		string GetState_DetailString();

		string GetState_UniqueId();

		string GetState_Handle();

		/// <summary>
		/// [In] limits marshaling to the call direction, so argValue is copied to native code and
		/// nothing is copied back. Strings are in-only by default, which is why the string setters
		/// without this attribute behave the same way.
		/// </summary>
		void SetState_UniqueID([global::System.Runtime.InteropServices.In] string argValue);

		/// <summary>
		/// The index is a 16-bit unsigned value ranging from 0 to 65535. Casting a larger int
		/// before calling SetState_Index wraps it in an unchecked context, for example 65536
		/// becomes 0 and 65537 becomes 1.
		/// </summary>
		ushort GetState_Index();

		void SetState_Index(ushort argIndex);

		/// <summary>
		/// Unlike Index, UnionIndex is a signed 32-bit int, so negative values pass through
		/// unchanged.
		/// </summary>
		int GetState_UnionIndex();

		void SetState_UnionIndex(int argValue);

		/// <summary>
		/// The plane-connect, relief, mask-expansion and plane-clearance values below are read-only
		/// through this interface, since it declares no setter slots for them.
		/// </summary>
		TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

		int GetState_ReliefConductorWidth();

		int GetState_ReliefEntries();

		int GetState_ReliefAirGap();

		int GetState_PasteMaskExpansion();

		int GetState_SolderMaskExpansion();

		int GetState_PowerPlaneClearance();

		int GetState_PowerPlaneReliefExpansion();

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

		/// <summary>
		/// TViewableObjectID is returned by value like TObjectId and has the same layout
		/// requirement.
		/// </summary>
		TViewableObjectID GetState_ViewableObjectID();

		void SetState_Net([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);

		void SetState_Component([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Component argValue);

		void SetState_Polygon([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Polygon argValue);

		void SetState_Coordinate([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Coordinate argValue);

		void SetState_Dimension([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Dimension argValue);

		/// <summary>
		/// The address comes back as an IntPtr that the marshaler neither tracks nor frees. It does
		/// not keep the native object alive; only the runtime callable wrapper for this interface
		/// does that.
		/// </summary>
		global::System.IntPtr I_ObjectAddress();

		/// <summary>
		/// Basic.TCoordRect is returned by value, so its layout has to match the native rectangle.
		/// The three bounding methods share this type but are separate native calls that can return
		/// different rectangles.
		/// </summary>
		global::Basic.TCoordRect BoundingRectangle();

		global::Basic.TCoordRect BoundingRectangleForSelection();

		global::Basic.TCoordRect BoundingRectangleForPainting();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsHidden();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsFreePrimitive();

		/// <summary>
		/// The target file format version is an argument, so the same object can give a different
		/// answer for each version.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool IsSaveable(TAdvPCBFileFormatVersion argVer);

		void MoveByXY(int argX, int argY);

		void MoveToXY(int argX, int argY);

		/// <summary>
		/// The angle is passed as a 64-bit double. FlipXY and Mirror below take a 32-bit int plus a
		/// TMirrorOperation value.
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
		/// A StringBuilder marshaled as LPWStr is passed as a UTF-16 buffer of Capacity characters,
		/// and the text up to the first null is copied back after the call. The builder's capacity
		/// must be large enough for the native output before the call.
		/// </summary>
		void Export_ToParameters([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] global::System.Text.StringBuilder argParams);

		int RequiredParamterSpace();

		/// <summary>
		/// Two layer representations sit side by side. TV6_Layer is read and set through
		/// GetState_Layer and SetState_Layer, and Basic.TV7_Layer through these two slots.
		/// </summary>
		void SetState_V7Layer(global::Basic.TV7_Layer argL);

		global::Basic.TV7_Layer GetState_V7Layer();

		global::Basic.TCoordRect BoundingRectangleChildren();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Replicate();

		/// <summary>
		/// The eight arguments are read positionally in this order: a one-byte bool, a 32-bit
		/// unsigned color, a 32-bit float opacity, two ints, then three floats. Swapping two
		/// same-typed arguments, such as argsx and argsy, still compiles but silently changes what
		/// native code receives.
		/// </summary>
		void SetState_Preview([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

		int GetState_XLocation();

		int GetState_YLocation();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_PrimitiveLock();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_LayerUsed(TV6_Layer argL);

		void SetState_XLocation(int argX);

		void SetState_YLocation(int argY);

		void SetState_PrimitiveLock([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		void SetState_LayerUsed(TV6_Layer argL, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		void FreePrimitives();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);

		int GetPrimitiveCount(TObjectSet argObjectSet);

		/// <summary>
		/// These two return a one-byte boolean result instead of void, unlike the other SetState
		/// members.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool SetState_XSizeYSize();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool FastSetState_XSizeYSize();

		void SetState_LayersUsedArray();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_GroupIterator GroupIterator_Create();

		/// <summary>
		/// The iterator is passed by ref, so the native call may overwrite the variable that was
		/// passed. Copies of the same reference held elsewhere are not updated.
		/// </summary>
		void GroupIterator_Destroy([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);

		void AddPCBObject([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

		void RemovePCBObject([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive ReplicateWithChildren();

		/// <summary>
		/// The dimension settings start here. Each getter through GetState_FontName has a setter of
		/// the same name and value type after it, in the same order. The one exception is
		/// GetState_References_Count, which has no setter.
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
		/// TextValue is a 32-bit float with about seven significant decimal digits. For example,
		/// 1234.5678 is stored as 1234.5677490234375.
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
		/// References are read by a 32-bit index and counted separately. Nothing on the managed
		/// side checks argI against GetState_References_Count.
		/// </summary>
		TDimensionReference GetState_References(int argI);

		int GetState_References_Count();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_UseTTFonts();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_Bold();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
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
		/// TDimensionReference is passed by value here and to References_Add, so its layout must
		/// match the native structure.
		/// </summary>
		void SetState_References(int argI, TDimensionReference argValue);

		void SetState_UseTTFonts([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argUseTTFonts);

		void SetState_Bold([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argBold);

		void SetState_Italic([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argItalic);

		void SetState_FontName(string argFontName);

		void MoveTextByXY(int argX, int argY);

		void MoveTextToXY(int argX, int argY);

		void RotateAroundXY(int argX, int argY, double argngle);

		void References_Add(TDimensionReference argr);

		void References_Delete(int argIndex);

		void References_DeleteLast();

		int References_IndexOf([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP, int argIndex);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool References_Validate();

		void ResetPrefixIfNeeded();

		/// <summary>
		/// Text and Track1 through Track8 are separate no-argument slots, each returning an
		/// interface pointer. The eight tracks are reached by fixed slot rather than by index, and
		/// any of them arrives as null if the native side returns a null pointer.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Text Text();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Track1();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Track2();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Track3();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Track4();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Track5();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Track6();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Track7();

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
		IPCB_Primitive Track8();
	}
}
