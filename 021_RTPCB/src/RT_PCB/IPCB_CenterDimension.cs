/*
 * Declares the COM interface through which managed code reaches a native center-dimension object
 * on a PCB board. Because the interface is IUnknown-based, the order of its members defines the
 * native vtable slots. .NET COM interop does not carry inherited interface slots into a derived
 * interface's layout, so members that read as primitive, group and dimension members are all
 * redeclared here, in the native order. Calls go straight to the native object with no managed
 * state in between. Most members are GetState/SetState pairs over one native field, so a setter's
 * effect shows up through its matching getter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the identity the runtime uses in QueryInterface when a native object is cast to
    /// this interface, so changing it makes casts fail. Every method slot follows IUnknown's three,
    /// so inserting, removing or reordering any declaration below shifts all later slots and calls
    /// the wrong native function. No method is marked PreserveSig, so a failing HRESULT from the
    /// native side surfaces as a managed exception, not as a return value.
    /// </summary>
    [ComVisible(true), Guid("2B7CFC46-2376-48C2-BE9E-A0860F021B72"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_CenterDimension : IPCB_Dimension, IPCB_Group, IPCB_Primitive
    {
        /// <summary>
        /// Interface returns are wrapped by the runtime in a callable wrapper, so the caller
        /// receives a managed IPCB_Board reference that stays tied to the native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// I1 forces a one-byte bool across the boundary; without it, COM interop would marshal
        /// bool as a two-byte VARIANT_BOOL and the native side would read the wrong size.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// argIndex is passed unchanged to the native object, which alone decides which indices are
        /// valid.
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

        /// <summary>
        /// The getter has no setter beside it, so the next slot is SetState_Board even though its
        /// getter sits near the top; keep this order rather than regrouping pairs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// Strings without MarshalAs use the COM default, a BSTR that the runtime converts and
        /// frees on return, so callers get an ordinary managed string.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] states the default for a string parameter: the value travels to the native side
        /// only, and any change there is not copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// The index is a ushort, so it ranges from 0 to 65535; an int value outside that range
        /// must be checked before it is cast for the setter.
        /// </summary>
        ushort GetState_Index();

        void SetState_Index(ushort argIndex);

        int GetState_UnionIndex();

        void SetState_UnionIndex(int argValue);

        /// <summary>
        /// These plane, relief and mask values come back as plain ints in whatever unit the native
        /// object stores; nothing here converts them.
        /// </summary>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        int GetState_ReliefConductorWidth();

        int GetState_ReliefEntries();

        int GetState_ReliefAirGap();

        int GetState_PasteMaskExpansion();

        int GetState_SolderMaskExpansion();

        int GetState_PowerPlaneClearance();

        int GetState_PowerPlaneReliefExpansion();

        /// <summary>
        /// Each of these getters may return the native object's current link as a wrapped
        /// interface; the matching setters, further down, pass an interface pointer back the other
        /// way.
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
        /// IntPtr is returned with no marshaling or reference counting, so the address is valid
        /// only while the native object lives, and the runtime does not track it.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// TCoordRect comes back by value, so changing the returned rectangle does not change the
        /// object's bounds.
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

        /// <summary>
        /// MoveByXY takes offsets added to the current position, while MoveToXY takes absolute
        /// coordinates, both in the int coordinate space the location getters return.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void RotateBy(double argngle);

        /// <summary>
        /// FlipXY and Mirror take the same pair of arguments: an int axis position and a
        /// TMirrorOperation that is passed through unchanged.
        /// </summary>
        void FlipXY(
                        int argxis,
                        TMirrorOperation argMirrOp);

        void Mirror(
                        int argxis,
                        TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// A StringBuilder marshaled as LPWStr acts as a caller-owned wide-character buffer. The
        /// native side can write only up to its Capacity, so the builder must be sized before the
        /// call.
        /// </summary>
        void Export_ToParameters(
                        [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(TV7_Layer argL);

        TV7_Layer GetState_V7Layer();

        TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The result is a separate native primitive wrapped in a new reference; changing it does
        /// not change this dimension.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// All eight preview values are passed by value. argColor is a raw uint and the float
        /// arguments are 32-bit singles, so a double must be cast before the call.
        /// </summary>
        void SetState_Preview(
                        [MarshalAs(UnmanagedType.I1)] bool argEnable,
                        uint argColor,
                        float argOpacity,
                        int argz,
                        int argHeight,
                        float argsx,
                        float argsy,
                        float argSZ);

        int GetState_XLocation();

        int GetState_YLocation();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PrimitiveLock();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LayerUsed(TV6_Layer argL);

        void SetState_XLocation(int argX);

        void SetState_YLocation(int argY);

        void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The layer argument selects which entry the bool writes, the counterpart of
        /// GetState_LayerUsed, which reads one layer at a time.
        /// </summary>
        void SetState_LayerUsed(
                        TV6_Layer argL,
                        [MarshalAs(UnmanagedType.I1)] bool argValue);

        void FreePrimitives();

        /// <summary>
        /// A primitive is picked by position together with a TObjectId, while GetPrimitiveCount
        /// counts over a TObjectSet; the two are typed differently and are not interchangeable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);

        int GetPrimitiveCount(TObjectSet argObjectSet);

        /// <summary>
        /// Both size methods take no arguments and report only a bool, so any size they set is
        /// worked out on the native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool FastSetState_XSizeYSize();

        void SetState_LayersUsedArray();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GroupIterator GroupIterator_Create();

        /// <summary>
        /// The iterator is passed by ref, so the native side can rewrite the caller's variable. An
        /// iterator obtained from GroupIterator_Create goes back through this parameter, and the
        /// caller's variable should not be used again afterwards.
        /// </summary>
        void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface), SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")] ref IPCB_GroupIterator argIterator);

        void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

        void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive ReplicateWithChildren();

        /// <summary>
        /// From here the members read and write dimension-kind, text, arrow, extension and
        /// reference values; each setter below mirrors a getter in the same relative order, which
        /// keeps the vtable aligned.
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

        /// <summary>
        /// Format, prefix, suffix and font name are BSTR strings like the others, whereas the text
        /// value is a float and the precision a separate int.
        /// </summary>
        string GetState_TextFormat();

        TDimensionUnit GetState_TextDimensionUnit();

        int GetState_TextPrecision();

        string GetState_TextPrefix();

        string GetState_TextSuffix();

        /// <summary>
        /// The value is a 32-bit float, so a double measurement loses precision on the way in
        /// through SetState_TextValue.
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
        /// References are read one at a time by int position, and GetState_References_Count gives
        /// the number the native object holds for iterating them.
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
        /// This writes the reference at the given position; References_Add and the delete methods
        /// below change how many there are.
        /// </summary>
        void SetState_References(int argI, TDimensionReference argValue);

        void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);

        void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);

        void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);

        void SetState_FontName(string argFontName);

        /// <summary>
        /// The text moves on its own here, with a relative offset in MoveTextByXY and an absolute
        /// target in MoveTextToXY, both using the TextX/TextY coordinate space.
        /// </summary>
        void MoveTextByXY(int argX, int argY);

        void MoveTextToXY(int argX, int argY);

        /// <summary>
        /// Unlike RotateBy, the pivot is passed explicitly as argX, argY, with a double angle.
        /// </summary>
        void RotateAroundXY(
                        int argX,
                        int argY,
                        double argngle);

        void References_Add(TDimensionReference argr);

        void References_Delete(int argIndex);

        void References_DeleteLast();

        /// <summary>
        /// The lookup takes both a primitive and an int index, and returns an int position from the
        /// native side.
        /// </summary>
        int References_IndexOf(
                        [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP,
                        int argIndex);

        /// <summary>
        /// The result is only a bool, so the caller learns whether the references passed the native
        /// check but not which one failed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool References_Validate();

        void ResetPrefixIfNeeded();

        /// <summary>
        /// The angle is a double, while RotateBy and RotateAroundXY also take doubles, so no cast
        /// is needed between them.
        /// </summary>
        double GetState_Angle();

        void SetState_Angle(double argValue);

        /// <summary>
        /// These two methods sit in the last vtable slots; a member added to the interface has to
        /// go after them so the existing slots keep their positions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Track Cross_Vertical_Track();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Track Cross_Horizontal_Track();
    }
}
