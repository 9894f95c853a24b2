/*
 * Declares the managed view of a native PCB text object's COM interface, so C# code holding a text
 * primitive can read and change its board, layer, flags, geometry, font, inverted-rectangle,
 * barcode and multiline settings through plain method calls. Each call goes through the object's
 * vtable by position: the runtime maps the Nth method declared here to the Nth slot after
 * IUnknown's three, so declaration order, not names, decides which native routine runs. Boolean
 * parameters and results are fixed at one byte, object references travel as COM interface
 * pointers, and strings without an attribute use the runtime's default for COM interfaces, BSTR.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// ComVisible exposes the interface to COM, and the Guid is its interface identifier, used when
    /// the runtime queries a native object for it; it must match the identifier the native object
    /// answers to, or a cast to IPCB_Text throws InvalidCastException.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9F818911-03C3-40D9-99ED-19DE8F0863D4")]
    public interface IPCB_Text : IPCB_RectangularPrimitive, IPCB_Primitive
    {
        /// <summary>
        /// COM interop does not place base-interface members into this interface's vtable, so every
        /// method the native vtable holds, the general primitive ones included, has to be declared
        /// here in slot order; removing one that looks duplicated, or reordering any, shifts every
        /// later slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        /// <summary>
        /// Enum results such as TObjectId and TV6_Layer are marshaled as their underlying integer
        /// type, so each enum's underlying type has to match the size the native routine returns.
        /// </summary>
        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 marshals the bool as one byte, zero for false and nonzero for true;
        /// without it the default four-byte Win32 BOOL would be read, including three bytes the
        /// native routine never set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// argIndex is handed to the native routine as a plain 32-bit int; nothing in this
        /// declaration checks its range.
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
        /// Interface-typed arguments are passed as COM interface pointers; a managed object passed
        /// here must implement the interface so the runtime can build a COM wrapper for it.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// A string returned without an attribute comes back as a BSTR, which the marshaler copies
        /// into a new managed string and then frees, so the caller owns an independent copy.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] makes the string flow only toward the native side; anything the callee writes into
        /// the buffer is not copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// The index is unsigned 16-bit, so values run from 0 to 65535, and an unchecked cast from
        /// a larger int wraps, for example 65536 becomes 0 and 65537 becomes 1.
        /// </summary>
        UInt16 GetState_Index();

        void SetState_Index(UInt16 argIndex);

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
        /// Each of these getters returns a runtime-callable wrapper around a native interface
        /// pointer; the wrapper keeps a native reference until it is collected or released with
        /// Marshal.ReleaseComObject.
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
        /// I_ObjectAddress and the outline getters below return raw IntPtr values that the
        /// marshaler neither interprets, tracks nor releases; the caller must know the native
        /// layout and lifetime before reading through them.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// Basic.TCoordRect comes back by value, so its managed struct layout must match the native
        /// record field for field or every field after a mismatch reads shifted bytes.
        /// </summary>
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

        void RotateBy(double argngle);

        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        void Mirror(int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// With LPWStr the StringBuilder is passed as a wide-character buffer sized by its
        /// Capacity, which the native routine writes into and the marshaler copies back; Capacity
        /// has to be large enough for everything written before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// Replicate returns the base IPCB_Primitive type; getting IPCB_Text back needs a cast,
        /// which the runtime turns into a QueryInterface for this interface's Guid.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// Only argEnable is byte-marshaled; argColor is an unsigned 32-bit value and the six float
        /// arguments are single precision, so double values must be narrowed by the caller before
        /// the call.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy,
            float argSZ);

        /// <summary>
        /// Locations travel as 32-bit integers in both directions, with no unit conversion in this
        /// declaration.
        /// </summary>
        int GetState_XLocation();

        int GetState_YLocation();

        int GetState_X1Location();

        int GetState_Y1Location();

        int GetState_X2Location();

        int GetState_Y2Location();

        double GetState_Rotation();

        void SetState_XLocation(int argX);

        void SetState_YLocation(int argY);

        void SetState_X1Location(int argX1);

        void SetState_Y1Location(int argY1);

        void SetState_X2Location(int argX2);

        void SetState_Y2Location(int argY2);

        void SetState_Rotation(double argRotation);

        void RotateAroundXY(int argX, int argY, double argngle);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsRedundant();

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();

        int GetState_Size();

        int GetState_FontID();

        string GetState_Text();

        int GetState_Width();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Mirror();

        string GetState_UnderlyingString();

        string GetState_ConvertedString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseTTFonts();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Bold();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Italic();

        string GetState_FontName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Inverted();

        int GetState_InvertedTTTextBorder();

        /// <summary>
        /// CharSet is a single byte, so a managed value above 255 has to be narrowed by the caller;
        /// an unchecked cast of 256 yields 0.
        /// </summary>
        byte GetState_CharSet();

        void SetState_Size(int argSize);

        void SetState_FontID(int argFontID);

        void SetState_Text(string argText);

        void SetState_Width(int argWidth);

        void SetState_Mirror([MarshalAs(UnmanagedType.I1)] bool argMirror);

        void SetState_UnderlyingString(string argValue);

        void SetState_UseTTFonts([MarshalAs(UnmanagedType.I1)] bool argUseTTFonts);

        void SetState_Bold([MarshalAs(UnmanagedType.I1)] bool argBold);

        void SetState_Italic([MarshalAs(UnmanagedType.I1)] bool argItalic);

        void SetState_FontName(string argFontName);

        void SetState_Inverted([MarshalAs(UnmanagedType.I1)] bool argInverted);

        void SetState_InvertedTTTextBorder(int argBorder);

        void SetState_CharSet(byte argCharSet);

        /// <summary>
        /// IsHidden_IPCB_Text has its own vtable slot apart from IsHidden declared earlier, so the
        /// two names reach different native entries.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden_IPCB_Text();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDesignator();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsComment();

        [return: MarshalAs(UnmanagedType.I1)]
        bool InAutoDimension();

        string GetDesignatorDisplayString();

        /// <summary>
        /// TCoordPoint is returned by value and needs the same field-for-field layout match as the
        /// rectangle structs.
        /// </summary>
        TCoordPoint RotationHandle();

        /// <summary>
        /// DoNotUse_ConvertToStrokeArray_33 stays declared so every method after it keeps its
        /// vtable position; deleting it would move both GetTrueTypeTextOutline overloads and all
        /// later calls onto the wrong native entries.
        /// </summary>
        void DoNotUse_ConvertToStrokeArray_33();

        /// <summary>
        /// The two GetTrueTypeTextOutline overloads share a C# name but occupy two consecutive
        /// slots in declaration order; the overload the compiler picks decides the slot.
        /// </summary>
        IntPtr GetTrueTypeTextOutline();

        IntPtr GetTrueTypeTextOutline([In] string argText);

        /// <summary>
        /// The string overload of this method sits much further down at its own slot; moving the
        /// two next to each other would change both positions and those of everything in between.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon GetTrueTypeTextOutlineGeometricPolygon();

        int GetState_TTFTextWidth();

        int GetState_TTFTextHeight();

        int GetState_InvRectWidth();

        int GetState_InvRectHeight();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseInvertedRectangle();

        /// <summary>
        /// TTextAutoposition is used both here for the inverted-rectangle justification and later
        /// for the multiline auto-position.
        /// </summary>
        TTextAutoposition GetState_TTFInvertedTextJustify();

        int GetState_TTFOffsetFromInvertedRect();

        void SetState_TTFTextWidth(int argValue);

        void SetState_TTFTextHeight(int argValue);

        void SetState_InvRectWidth(int argValue);

        void SetState_InvRectHeight(int argValue);

        void SetState_UseInvertedRectangle([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_TTFInvertedTextJustify(TTextAutoposition argValue);

        void SetState_TTFOffsetFromInvertedRect(int argValue);

        int GetState_BarCodeFullWidth();

        int GetState_BarCodeFullHeight();

        int GetState_BarCodeXMargin();

        int GetState_BarCodeYMargin();

        int GetState_BarCodeMinWidth();

        TBarcodeKind GetState_BarCodeKind();

        TBarcodeRenderMode GetState_BarCodeRenderMode();

        TTextKind GetState_TextKind();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_BarCodeInverted();

        string GetState_BarCodeFontName();

        /// <summary>
        /// [In] on by-value ints and enums does not change their marshaling, since value arguments
        /// already go only to the callee.
        /// </summary>
        void SetState_BarCodeFullWidth([In] int argValue);

        void SetState_BarCodeFullHeight([In] int argValue);

        void SetState_BarCodeXMargin([In] int argValue);

        void SetState_BarCodeYMargin([In] int argValue);

        void SetState_BarCodeMinWidth([In] int argValue);

        void SetState_BarCodeKind([In] TBarcodeKind argValue);

        void SetState_BarCodeRenderMode([In] TBarcodeRenderMode argValue);

        void SetState_TextKind([In] TTextKind argValue);

        void SetState_BarCodeInverted([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_BarCodeFontName([In] string argValue);

        string GetState_BarCodeBitPattern();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_BarCodeShowText();

        void SetState_BarCodeShowText([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon GetTrueTypeTextOutlineGeometricPolygon([In] string argText);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Multiline();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_WordWrap();

        int GetState_MultilineTextWidth();

        int GetState_MultilineTextHeight();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MultilineTextResizeEnabled();

        TTextAutoposition GetState_MultilineTextAutoPosition();

        /// <summary>
        /// Multiline mode, height, width and auto-position have setters, while WordWrap and
        /// MultilineTextResizeEnabled are only readable through this interface.
        /// </summary>
        void SetState_Multiline([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_MultilineTextHeight(int argHeight);

        void SetState_MultilineTextWidth(int argWidth);

        void SetState_MultilineTextAutoPosition(TTextAutoposition argutoPosition);

        TTextBorderSpaceType GetState_BorderSpaceType();

        void SetState_BorderSpaceType(TTextBorderSpaceType argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanEditMultilineRectSize();

        /// <summary>
        /// Both arguments are passed as COM interface pointers, one typed by this library's
        /// IPCB_OutputConverter and one by rt_basic.IInterfaceList.
        /// </summary>
        void BeginOutputGeneration([MarshalAs(UnmanagedType.Interface)] IPCB_OutputConverter argConverter, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argList);

        void EndOutputGeneration();

        /// <summary>
        /// These two are the last declared slots, so appending a method after them is the only kind
        /// of change that leaves every existing slot number unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisableSpecialStringConversion();

        void SetState_DisableSpecialStringConversion([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
