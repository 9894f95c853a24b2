/*
 * Declares a COM interface for reading and changing one board object: its boolean flags, layer,
 * links to a net, component, polygon, coordinate and dimension, child primitives of a group, and
 * text settings such as size, font and rotation. Members are reached through an IUnknown vtable in
 * declaration order, so each method's slot position, not its name, is what counts. Base-interface
 * members are declared again here, because a COM vtable for a derived interface does not include
 * inherited members. With no PreserveSig, each method is seen natively as returning an HRESULT,
 * with its declared result passed as a trailing out value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using RT_PCB;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface identity used by QueryInterface. Changing it, or adding, removing
    /// or reordering any member below, breaks agreement with the other side's vtable, and no
    /// compiler error reveals this.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("94EE765D-188F-4924-BC69-3CD0752D198A")]
    public interface IPCB_Coordinate : IPCB_Group, IPCB_Primitive
    {
		/// <summary>
		/// Object results are marshaled as plain COM interface pointers, and a null pointer comes
		/// back as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();
		TObjectId GetState_ObjectID();
		TV6_Layer GetState_Layer();
		/// <summary>
		/// UnmanagedType.I1 passes each bool as a single byte. Without it, COM interop would use a
		/// two-byte VARIANT_BOOL, where true is -1, so the two sides would disagree on both width
		/// and value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)]bool argb);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)]bool argb);
		/// <summary>
		/// Unlike the other flags, this one is addressed by argIndex, so the getter and the setter
		/// reach the same flag only when they are given the same index.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(int argIndex);
        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();
        void SetState_Enabled([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_Direct();
        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vNet();
        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Used();
        void SetState_Used([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DRCError();
        void SetState_DRCError([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag1();
        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag2();
        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag3();
        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableDraw();
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Moveable();
        void SetState_Moveable([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UserRouted();
        void SetState_UserRouted([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_TearDrop();
        void SetState_TearDrop([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting();
        void SetState_IsTenting([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Top();
        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsKeepout();
        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PolygonOutline();
        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InBoard();
        void SetState_InBoard([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InPolygon();
        void SetState_InPolygon([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InComponent();
        void SetState_InComponent([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InNet();
        void SetState_InNet([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InCoordinate();
        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InDimension();
        void SetState_InDimension([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DrawAsPreview();
        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)]bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();
        /// <summary>
        /// This setter and the object setters below marshal a null argument as a null interface
        /// pointer.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)]IPCB_Board argBoard);
		void SetState_Layer(TV6_Layer argLayer);
		/// <summary>
		/// Strings without a MarshalAs use the COM-interop default of BSTR. The marshaler converts
		/// each returned BSTR to a managed string and frees the native copy.
		/// </summary>
		string GetState_ObjectIDString();
		string GetState_Identifier();
		string GetState_DescriptorString();
		string GetState_DetailString();
		string GetState_UniqueId();
		string GetState_Handle();
        void SetState_UniqueID([In]string argValue);
		/// <summary>
		/// Index is an unsigned 16-bit value, so it spans 0 to 65535. SetState_Index cannot carry
		/// larger numbers, so a wider value must be range-checked before the cast.
		/// </summary>
		UInt16 GetState_Index();
        void SetState_Index(UInt16 argIndex);
		Int32 GetState_UnionIndex();
        void SetState_UnionIndex(Int32 argValue);
		TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
		Int32 GetState_ReliefConductorWidth();
		Int32 GetState_ReliefEntries();
		Int32 GetState_ReliefAirGap();
		Int32 GetState_PasteMaskExpansion();
		Int32 GetState_SolderMaskExpansion();
		Int32 GetState_PowerPlaneClearance();
		Int32 GetState_PowerPlaneReliefExpansion();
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
        void SetState_Net([MarshalAs(UnmanagedType.Interface)]IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)]IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)]IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)]IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)]IPCB_Dimension argValue);
		/// <summary>
		/// The address comes back as a bare IntPtr, and the marshaler attaches no type, reference
		/// count or lifetime to it.
		/// </summary>
		IntPtr I_ObjectAddress();
		Basic.TCoordRect BoundingRectangle();
		Basic.TCoordRect BoundingRectangleForSelection();
		Basic.TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable(TAdvPCBFileFormatVersion argVer);
		void MoveByXY(Int32 argX, Int32 argY);
		void MoveToXY(Int32 argX, Int32 argY);
		void RotateBy(Double argngle);
		void FlipXY(Int32 argxis, TMirrorOperation argMirrOp);
		void Mirror(Int32 argxis, TMirrorOperation argMirrOp);
		void SwapLayerPairs();
		void GraphicallyInvalidate();
		void BeginModify();
		void EndModify();
		void CancelModify();
		/// <summary>
		/// The StringBuilder is passed as an LPWStr buffer that the callee writes into in place.
		/// Its capacity must be set before the call, because the buffer handed over is only as
		/// large as that capacity; the text is copied back afterward.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]StringBuilder argParams);
		int RequiredParamterSpace();
		/// <summary>
		/// Layer state exists in two types: TV6_Layer through SetState_Layer and GetState_Layer,
		/// and Basic.TV7_Layer here. They are separate vtable slots with separate argument types.
		/// </summary>
		void SetState_V7Layer(Basic.TV7_Layer argL);
		Basic.TV7_Layer GetState_V7Layer();
		Basic.TCoordRect BoundingRectangleChildren();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();
		/// <summary>
		/// The eight arguments bind by position, so swapping two of the same type, such as two of
		/// the Single values, still compiles but passes the wrong values. argColor is a 32-bit
		/// unsigned value and argEnable a one-byte bool.
		/// </summary>
		void SetState_Preview([MarshalAs(UnmanagedType.I1)]bool argEnable, UInt32 argColor, Single argOpacity, Int32 argz, Int32 argHeight, Single argsx, Single argsy, Single argSZ);
		Int32 GetState_XLocation();
		Int32 GetState_YLocation();
        [return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PrimitiveLock();
        [return: MarshalAs(UnmanagedType.I1)]
		bool GetState_LayerUsed(TV6_Layer argL);
		void SetState_XLocation(Int32 argX);
		void SetState_YLocation(Int32 argY);
		void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)]bool argValue);
        void SetState_LayerUsed(TV6_Layer argL, [MarshalAs(UnmanagedType.I1)]bool argValue);
		void FreePrimitives();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);
		int GetPrimitiveCount(TObjectSet argObjectSet);
        /// <summary>
        /// Unlike most setters in this interface, this one and the next return a result, a one-byte
        /// bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
		bool SetState_XSizeYSize();
        [return: MarshalAs(UnmanagedType.I1)]
		bool FastSetState_XSizeYSize();
		void SetState_LayersUsedArray();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_GroupIterator GroupIterator_Create();
        /// <summary>
        /// The iterator is passed by ref, so the callee can overwrite the caller's variable. After
        /// the call, that variable may no longer hold the reference that was passed in.
        /// </summary>
        void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);
		void AddPCBObject([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPCBObject);
		void RemovePCBObject([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPCBObject);
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive ReplicateWithChildren();
		int GetState_Size();
		int GetState_LineWidth();
		int GetState_TextHeight();
		int GetState_TextWidth();
		int GetState_TextFont();
		TUnitStyle GetState_Style();
		/// <summary>
		/// Rotation is a double here, as are the angles of RotateBy and RotateAroundXY, while
		/// positions and sizes are Int32.
		/// </summary>
		double GetState_Rotation();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UseTTFonts();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Bold();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Italic();
		string GetState_FontName();
		void SetState_Size(int argValue);
		void SetState_LineWidth(int argValue);
		void SetState_TextHeight(int argValue);
		void SetState_TextWidth(int argValue);
		void SetState_TextFont(int argValue);
		void SetState_Style(TUnitStyle argValue);
		void SetState_Rotation(double argValue);
		void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)]bool argUseTTFonts);
		void SetState_Bold([MarshalAs(UnmanagedType.I1)]bool argBold);
		void SetState_Italic([MarshalAs(UnmanagedType.I1)]bool argItalic);
		void SetState_FontName(string argFontName);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_XSizeYSize_IPCB_Coordinate();
		/// <summary>
		/// RotateAroundXY takes an explicit centre as two Int32 values, where RotateBy takes only
		/// the angle.
		/// </summary>
		void RotateAroundXY(int argX, int argY, Double argngle);
		/// <summary>
		/// Text, Track1 and Track2 return child objects typed only as IPCB_Primitive. Reaching a
		/// more specific interface needs a cast, which COM interop carries out as a QueryInterface
		/// call that fails when the object lacks that interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Text();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Track1();
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Track2();
        /// <summary>
        /// The point is passed as X then Y, and the answer returns as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_StrictHitTest(int argHitX, int argHitY);
    }
}
