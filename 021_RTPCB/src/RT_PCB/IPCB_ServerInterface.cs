/*
 * Declares the COM vtable contract through which managed code reaches a PCB server. It covers
 * factories for primitives, classes, rules, contours and libraries, loaders and lookups for boards
 * and libraries, getters for options and caches, and painter, geometry and utility objects. The
 * interface is IUnknown-based rather than dispatch-based, so calls go straight through vtable
 * slots assigned in declaration order. Inserting, removing or reordering any member shifts every
 * later slot and sends the managed call to the wrong native function. Interface results come back
 * as COM interface pointers wrapped by the runtime, enum arguments travel as 4-byte integers, and
 * bools travel as single bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The GUID is the interface ID the runtime passes to QueryInterface when a COM object is cast
    /// to this type. It must match the native interface, or the cast fails.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DE2AC306-06EC-4363-A78F-E6E8BBEF03E2")]
    public interface IPCB_ServerInterface
    {
        /// <summary>
        /// Members that return interfaces are marked to receive a COM interface pointer, which the
        /// runtime wraps in a callable wrapper. A null pointer comes back as a null reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_SystemOptions GetState_SystemOptions();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_InteractiveRoutingOptions GetState_InteractiveRoutingOptions();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LettersCache GetState_TTFLettersCache();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_TTFontsCache GetState_TTFontsCache();
        /// <summary>
        /// Each enum argument is marshaled as I4, a 4-byte integer, so the enum's numeric values
        /// must equal the native ones. The marshaler does not range-check, so a value outside the
        /// native set is passed through unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive PCBObjectFactory([MarshalAs(UnmanagedType.I4), In] TObjectId argObjectId, [MarshalAs(UnmanagedType.I4), In] TDimensionKind argDimensionKind, [MarshalAs(UnmanagedType.I4), In] TObjectCreationMode argCreationMode);
        /// <summary>
        /// Takes a TObjectId even though the parameter is named argClassKind. The next method is
        /// the variant keyed by TClassMemberKind.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ObjectClass PCBClassFactory([MarshalAs(UnmanagedType.I4), In] TObjectId argClassKind);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ObjectClass PCBClassFactoryByClassMember([MarshalAs(UnmanagedType.I4), In] TClassMemberKind argClassKind);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Rule PCBRuleFactory([MarshalAs(UnmanagedType.I4), In] TRuleKind argRuleKind);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Contour PCBContourFactory();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ContourMaker PCBContourMaker();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ContourUtilities PCBContourUtilities();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon PCBGeometricPolygonFactory();
        /// <summary>
        /// String parameters marked only [In] use the COM-interface default, a BSTR. These calls
        /// therefore marshal strings the same way as the explicitly BStr-marked ones further down.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent LoadCompFromLibrary([In] string argPattern, [In] string argLibPath);
        /// <summary>
        /// The object is passed by reference, so whatever the callee writes to the parameter
        /// replaces the caller's variable after the call. The same holds for the contour, library
        /// component and library destroy methods below.
        /// </summary>
        void DestroyPCBObject([MarshalAs(UnmanagedType.Interface)] ref IPCB_Primitive argPCBObject);
        void DestroyPCBContour([MarshalAs(UnmanagedType.Interface)] ref IPCB_Contour argPCBContour);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent CreatePCBLibComp();
        void DestroyPCBLibComp([MarshalAs(UnmanagedType.Interface)] ref IPCB_LibComponent argPCBLibComp);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetPCBBoardByPath([In] string argPath);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetCurrentPCBBoard();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Library GetPCBLibraryByPath([In] string argPath);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Library LoadPCBLibraryFromFile([In] string argPath);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Library GetCurrentPCBLibrary();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Library CreatePCBLibrary();
        /// <summary>
        /// Takes a raw instance pointer and an interface ID by value and returns a one-byte bool.
        /// The out parameter has no MarshalAs, so the object it receives is marshaled as a VARIANT,
        /// the default for object parameters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectSupports([In] IntPtr argInstance, [In] Guid argIID, out Object argIntf);
        void PreProcess();
        void PostProcess();
        /// <summary>
        /// None of the four arguments is marshaled. The pointers pass as native-sized raw values
        /// and the message ID as a 16-bit unsigned integer, so the caller must keep any memory
        /// behind argMessageData valid for the duration of the call.
        /// </summary>
        void SendMessageToRobots(IntPtr argSource, IntPtr argDestination, ushort argMessageID, IntPtr argMessageData);
        /// <summary>
        /// Only the receive flag has a setter; the emit flag can only be read through this
        /// interface.
        /// </summary>
        void SetState_CanFastCrossSelect_Receive([MarshalAs(UnmanagedType.I1), In] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CanFastCrossSelect_Receive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CanFastCrossSelect_Emit();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_SpecialStringConverter GetState_SpecialStringConverter();
        void EnableFastParams();
        void DisableFastParams();
        void DocumentLiveHighlight_Start([MarshalAs(UnmanagedType.BStr), In] string argDocumentPath);
        void DocumentLiveHighlight_Stop([MarshalAs(UnmanagedType.BStr), In] string argDocumentPath);
        void RefreshDocumentView([MarshalAs(UnmanagedType.BStr), In] string argDocumentPath);
        void DoNotUse_PcbApi_Export_ToPainter_36();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ComponentPainterView CreateComponentPainter();
        /// <summary>
        /// Every argument is ref, so each value goes in as the starting setting and must be read
        /// back after the call. The ref bools are marshaled as one byte, the ref strings travel as
        /// BSTRs in both directions, and the returned bool is also one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RunFontEditorDialog(ref int argTextHeight, [MarshalAs(UnmanagedType.I1)] ref bool argUseTTFont, ref string argStrokeFontName, ref int argStrokeWidth, ref string argTTFontName, [MarshalAs(UnmanagedType.I1)] ref bool argTTBold, [MarshalAs(UnmanagedType.I1)] ref bool argTTItalic, [MarshalAs(UnmanagedType.I1)] ref bool argTTInverted, ref int argTTInvertedBorder);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_WideStrings CreatePCBWideStringList();
        /// <summary>
        /// Both strings are explicit BSTRs and the width and height are plain 32-bit ints. The
        /// unsigned 32-bit result is returned as is.
        /// </summary>
        uint PaintFootprintThumbnail([MarshalAs(UnmanagedType.BStr), In] string argViewName, [MarshalAs(UnmanagedType.BStr), In] string argViewFileAddress, int argWidth, int argHeight);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DocumentPainterView CreateDocumentPainter(TPCB_DocumentPainterMode argMode);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSetUtils LayerSet();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerUtils LayerUtils();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PrimitiveComparator PrimitiveComparator();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board LoadPCBBoardByPath([MarshalAs(UnmanagedType.BStr), In] string argPath);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Library LoadPCBLibraryByPath([MarshalAs(UnmanagedType.BStr), In] string argPath);
        void DestroyPCBLibrary([MarshalAs(UnmanagedType.Interface)] ref IPCB_Library argPCBLibrary);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetPCBBoardByBoardID(int argBoardID);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Library GetPCBLibraryByLibraryID(int argLibraryID);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board3DModelExporter Board3DModelExporter();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometryMaker PCBGeometryMaker();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometryMakerLayerMap CreatePhysicalLayerMap([MarshalAs(UnmanagedType.Interface), In] IPCB_Board argBoard);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStackupDocumentPainterView CreateLayerStackupPainter();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaLibraryManager GetState_PadViaLibraryManager();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ParametersFactory GetParametersFactory();
        /// <summary>
        /// The clustered and batch methods are declared post before pre, unlike PreProcess and
        /// PostProcess above. The vtable follows declaration order, so this order must be kept even
        /// though it reads backwards.
        /// </summary>
        void PostProcess_Clustered();
        void PreProcess_Clustered();
        void PostBatchProcess();
        void PreBatchProcess();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsObsoleteRuleKind(TRuleKind argRuleKind);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ViolationsFactory GetViolationsFactory();
        /// <summary>
        /// Returns an interface from the RT_OccWrapper namespace, so this assembly needs that
        /// type's definition both to compile and to marshal the result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_OccWrapper.IOccWrapper GetOccWrapper();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_CapabilitiesFactory GetCapabilitiesFactory();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowStatus();
        /// <summary>
        /// Unlike the other bool parameters, this one has no [In]. For a by-value parameter, in is
        /// already the default direction, so it marshals the same way.
        /// </summary>
        void SetState_ShowStatus([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaPainterView CreatePadViaPainter();
        /// <summary>
        /// This is the last slot; any new member must also go at the end so that existing slots
        /// keep their positions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Library CreateAndLoadPCBLibraryFromFile([MarshalAs(UnmanagedType.BStr), In] string argPath);
    }
}
