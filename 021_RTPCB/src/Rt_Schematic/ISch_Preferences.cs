/*
 * Declares a COM-visible, IUnknown-based interface for reading and writing the schematic editor
 * and library preference values, mostly as Get_/Set_ pairs over colors, flags, sizes, strings and
 * enum choices. Native callers and implementers reach each method by its vtable slot, and slots
 * follow declaration order, so the order of members is part of the binary contract. Booleans cross
 * the boundary as one-byte values and strings as BSTRs. Some settings are keyed by an argument
 * (sheet style, error level, unit system) rather than being single values. Grid presets are read
 * by asking for a count and then fetching each entry by index.
 */
using RT_ClientServerInterface;
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Rt_Schematic
{
    /// <summary>
    /// Schematic Editor and Library preference values.
    /// </summary>
    [Guid("F67F4A80-7A54-4E92-A06B-59C08FE72553")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ISch_Preferences
    {
        // Graphical Editing
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();

        /// <summary>
        /// Colors cross the boundary as plain uint values, and this declaration states no channel
        /// layout, so a value read from a Get_ method should be handed back unchanged to the
        /// matching Set_ method rather than rebuilt by hand.
        /// </summary>
        uint Get_SelectionColor();
        uint Get_MultiSelectionColor();
        uint Get_ResizeColor();
        uint Get_TranslateRotateColor();

        uint Get_VisibleGridColor();
        TVisibleGrid Get_VisibleGridStyle();

        TCursorShape Get_GraphicsCursorStyle();

        TOrcadFootPrint Get_OrcadFootPrint();

        /// <summary>
        /// The I1 return attribute makes this bool a single byte; without it the runtime's default
        /// bool marshaling for COM methods, which is wider than one byte, would be used and the
        /// native value would be misread.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SnapToCenter();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_UseOrcadPortWidth();

        /// <summary>
        /// Backup time and file count are plain ints with no range stated or enforced here, so
        /// zero, negative or very large values are passed through as given and any clamping is left
        /// to the implementing side.
        /// </summary>
        int Get_AutoBackupTime();
        int Get_AutoBackupFileCount();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SelectionReference();

        int Get_UndoRedoStackSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ConvertSpecialStrings();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_MaintainOrthogonal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DisplayPrinterFonts();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AutoZoom();

        int Get_HotSpotGridDistance();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SnapToHotSpot();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_OptimizePolylines();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ComponentsCutWires();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AddTemplateToClipBoard();

        TAutoPanStyle Get_AutoPanStyle();

        int Get_AutoPanJumpDistance();
        int Get_AutoPanShiftJumpDistance();
        int Get_PinNameMargin();
        int Get_PinNumberMargin();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DefaultPrimsPermanent();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_IgnoreSelection();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ClickClearsSelection();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DoubleClickRunsInspector();

        int Get_MultiPartNamingMethod();

        int Get_Sensitivity();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SingleSlashNegation();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_RunInPlaceEditing();

        /// <summary>
        /// A BSTR return is turned into a managed string by the marshaler, which then frees the
        /// native BSTR, so callers receive an ordinary string and own no native memory.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_DefaultPowerGndName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_DefaultSignalGndName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_DefaultEarthName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_DefaultTemplateFileName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_BufferedPainting();


        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Metafile_NoERCMarkers();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Metafile_ParameterSets();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Metafile_Probes();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Metafile_Blankets();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_Metafile_StrNoERCSymbolsToShow();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Metafile_Notes();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Metafile_NotesCollapsed();

        /// <summary>
        /// The scope enums come from the rt_basic and RT_Workspace namespaces, so this slot's
        /// signature depends on those enum definitions, and changing their underlying type changes
        /// what crosses the boundary here.
        /// </summary>
        rt_basic.TChosenDocumentScope Get_DocumentScope();

        RT_Workspace.TLibraryScope Get_LibraryScope();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ConfirmSelectionMemoryClear();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_LastModelType();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_StringIncA();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_StringIncB();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_MarkManualParameters();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_CtrlDbleClickGoesDown();

        /// <summary>
        /// All five sheet style getters take the same TSheetStyle key, so describing one style
        /// fully takes five calls with the same argument, for example passing the value from
        /// Get_DefaultSheetStyle to each in turn.
        /// </summary>
        int Get_SheetStyle_XSize(TSheetStyle argS);
        int Get_SheetStyle_YSize(TSheetStyle argS);
        int Get_SheetStyle_XZones(TSheetStyle argS);
        int Get_SheetStyle_YZones(TSheetStyle argS);
        int Get_SheetStyle_MarginWidth(TSheetStyle argS);

        TPolylineCutterMode Get_PolylineCutterMode();

        int Get_CutterGridSizeMultiple();
        int Get_CutterFixedLength();

        TShowCutterBoxMode Get_ShowCutterBoxMode();
        TShowCutterMarkersMode Get_ShowCutterMarkersMode();

        /// <summary>
        /// Display flag and color are both keyed by TErrorLevel, so each error level carries its
        /// own on/off state and its own color.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ViolationDisplayByLevel(TErrorLevel argLevel);
        uint Get_ViolationColorByLevel(TErrorLevel argLevel);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AlwaysDrag();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_DocMenuID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_LibMenuID();

        /// <summary>
        /// The returned TSheetStyle is the key the Get_SheetStyle_* methods above accept, which is
        /// how the default sheet's size, zones and margin are read.
        /// </summary>
        TSheetStyle Get_DefaultSheetStyle();

        uint Get_WireAutoJunctionsColor();
        uint Get_ManualJunctionsColor();
        uint Get_BusAutoJunctionsColor();

        TUnit Get_DefaultUnit();
        TUnitSystem Get_DefaultUnitSystem();


        /// <summary>
        /// Setters mirror the getters above in the same order; because they hold later vtable
        /// slots, inserting a member anywhere before the end would shift every slot after it, so
        /// new members must be appended to keep existing slot numbers stable.
        /// </summary>
        void Set_SelectionColor(uint argValue);
        void Set_MultiSelectionColor(uint argValue);
        void Set_ResizeColor(uint argValue);
        void Set_TranslateRotateColor(uint argValue);

        void Set_VisibleGridColor(uint argValue);
        void Set_VisibleGridStyle(TVisibleGrid argValue);

        void Set_GraphicsCursorStyle(TCursorShape argValue);

        void Set_OrcadFootPrint(TOrcadFootPrint argValue);

        /// <summary>
        /// The I1 attribute on the parameter means the native side receives a single byte, matching
        /// the width of the getter's return value.
        /// </summary>
        void Set_SnapToCenter([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_UseOrcadPortWidth([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_AutoBackupTime(int argValue);
        void Set_AutoBackupFileCount(int argValue);

        void Set_SelectionReference([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_UndoRedoStackSize(int argValue);

        void Set_ConvertSpecialStrings([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_MaintainOrthogonal([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_DisplayPrinterFonts([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_AutoZoom([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_HotSpotGridDistance(int argValue);

        void Set_SnapToHotSpot([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_OptimizePolylines([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_ComponentsCutWires([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_AddTemplateToClipBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_AutoPanStyle(TAutoPanStyle argValue);

        void Set_AutoPanJumpDistance(int argValue);
        void Set_AutoPanShiftJumpDistance(int argValue);
        void Set_PinNameMargin(int argValue);
        void Set_PinNumberMargin(int argValue);

        void Set_DefaultPrimsPermanent([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_IgnoreSelection([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_ClickClearsSelection([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_DoubleClickRunsInspector([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_MultiPartNamingMethod(int argValue);
        void Set_Sensitivity(int argValue);

        void Set_SingleSlashNegation([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_RunInPlaceEditing([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// For a BSTR parameter the marshaler allocates a native string for the duration of the
        /// call and frees it afterwards, so the native side must copy the text if it needs to keep
        /// it.
        /// </summary>
        void Set_DefaultPowerGndName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void Set_DefaultSignalGndName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void Set_DefaultEarthName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void Set_DefaultTemplateFileName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void Set_BufferedPainting([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_Metafile_NoERCMarkers([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_Metafile_ParameterSets([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_Metafile_Probes([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_Metafile_Blankets([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_Metafile_StrNoERCSymbolsToShow([MarshalAs(UnmanagedType.BStr)] string argValue);

        void Set_Metafile_Notes([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_Metafile_NotesCollapsed([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_DocumentScope(rt_basic.TChosenDocumentScope argValue);

        void Set_LibraryScope(RT_Workspace.TLibraryScope argValue);

        void Set_ConfirmSelectionMemoryClear([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_LastModelType([MarshalAs(UnmanagedType.BStr)] string argValue);

        void Set_StringIncA([MarshalAs(UnmanagedType.BStr)] string argValue);
        void Set_StringIncB([MarshalAs(UnmanagedType.BStr)] string argValue);

        void Set_MarkManualParameters([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_CtrlDbleClickGoesDown([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Set_PolylineCutterMode(TPolylineCutterMode argValue);

        void Set_CutterGridSizeMultiple(int argValue);
        void Set_CutterFixedLength(int argValue);

        void Set_ShowCutterBoxMode(TShowCutterBoxMode argValue);
        void Set_ShowCutterMarkersMode(TShowCutterMarkersMode argValue);


        /// <summary>
        /// The level key comes first and the new value second, the same order used by
        /// Set_ViolationColorByLevel below.
        /// </summary>
        void Set_ViolationDisplayByLevel(TErrorLevel argLevel, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ViolationColorByLevel(TErrorLevel argLevel, uint argValue);

        void Set_AlwaysDrag([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// In is already the default direction for a string passed by value, so these menu ID
        /// setters behave like the other string setters.
        /// </summary>
        void Set_DocMenuID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void Set_LibMenuID([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void Set_DefaultSheetStyle(TSheetStyle argValue);

        void Set_WireAutoJunctionsColor(uint argValue);
        void Set_ManualJunctionsColor(uint argValue);
        void Set_BusAutoJunctionsColor(uint argValue);

        void Set_DefaultUnit(TUnit argValue);

        /// <summary>
        /// Presets are grouped per unit system; the valid index range for GridPresetAt comes from
        /// calling this method with the same TUnitSystem, and this declaration does not state
        /// whether the index starts at zero.
        /// </summary>
        int GridPresetsCount(TUnitSystem argUnit);
        /// <summary>
        /// MarshalAs Interface returns the pointer typed as IGridSetting itself rather than as
        /// IUnknown or IDispatch, so callers get a typed wrapper directly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IGridSetting GridPresetAt(TUnitSystem argUnit, int argnIndex);


        /// <summary>
        /// This block and everything after it sit in later vtable slots, after the setter block,
        /// which is why getters and setters are interleaved from here on.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ShowPinDirection();
        /// <summary>
        /// Wire and bus junction sizes are separate TSize values passed by value, so changing one
        /// leaves the other untouched.
        /// </summary>
        TSize Get_WireAutoJunctionsSize();
        TSize Get_BusAutoJunctionsSize();
        void Set_ShowPinDirection([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_WireAutoJunctionsSize(TSize argValue);
        void Set_BusAutoJunctionsSize(TSize argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_StringIncRemoveLeadingZero();
        void Set_StringIncRemoveLeadingZero([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Menu IDs are plain strings stored and returned as given; this interface attaches no
        /// format to them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_OpenBusMenuID();
        void Set_OpenBusMenuID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Sheet and location cross-reference styles are independent settings, each with its own
        /// getter and setter.
        /// </summary>
        TCrossRefSheetStyle Get_CrossRefSheetStyle();
        TCrossRefLocationStyle Get_CrossRefLocationStyle();
        void Set_CrossRefSheetStyle(TCrossRefSheetStyle argValue);
        void Set_CrossRefLocationStyle(TCrossRefLocationStyle argValue);

        /// <summary>
        /// Designators, net labels, ports, sheet numbers and document numbers each have an Expand
        /// flag here and a matching superscript mode below, giving five parallel pairs of settings.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ExpandComponentDesignators();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ExpandNetLabelsText();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ExpandPortsName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ExpandSheetNumber();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ExpandDocumentNumber();

        void Set_ExpandComponentDesignators([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ExpandNetLabelsText([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ExpandPortsName([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ExpandSheetNumber([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ExpandDocumentNumber([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Each of the five text kinds takes its own TSuperscriptMode, so setting one does not
        /// change the others.
        /// </summary>
        TSuperscriptMode Get_SuperscriptDesignator();
        TSuperscriptMode Get_SuperscriptNetLabel();
        TSuperscriptMode Get_SuperscriptPort();
        TSuperscriptMode Get_SuperscriptSheetNumber();
        TSuperscriptMode Get_SuperscriptDocumentNumber();
        /// <summary>
        /// The dim level is a plain int with no range stated here; interpretation and bounds belong
        /// to the implementing side.
        /// </summary>
        int Get_PhysicalViewDimLevel();

        void Set_SuperscriptDesignator(TSuperscriptMode argValue);
        void Set_SuperscriptNetLabel(TSuperscriptMode argValue);
        void Set_SuperscriptPort(TSuperscriptMode argValue);
        void Set_SuperscriptSheetNumber(TSuperscriptMode argValue);
        void Set_SuperscriptDocumentNumber(TSuperscriptMode argValue);
        void Set_PhysicalViewDimLevel(int argValue);

        /// <summary>
        /// Device sheet editing and the two watermark flags are separate bools, so each can be read
        /// or set independently.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AllowDeviceSheetEditing();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_WatermarkDeviceSheet();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_WatermarkReadOnlySheet();

        void Set_AllowDeviceSheetEditing([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_WatermarkDeviceSheet([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_WatermarkReadOnlySheet([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Comment and designator overrides are independent flags, each with its own setter below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DefaultPrimOverridesLibraryComment();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DefaultPrimOverridesLibraryDesignator();

        void Set_DefaultPrimOverridesLibraryComment([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DefaultPrimOverridesLibraryDesignator([MarshalAs(UnmanagedType.I1)] bool argValue);


        /// <summary>
        /// The getter is spelled Get_MultipartSeparator and the setter Set_MultiPartSeparator;
        /// native callers bind by slot, but managed callers must use each name exactly as written.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_MultipartSeparator();
        void Set_MultiPartSeparator([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_FSMMenuID();
        void Set_FSMMenuID([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Drag step size is a TSize passed by value in both directions, like the junction sizes
        /// above.
        /// </summary>
        TSize Get_DragStepSize();
        void Set_DragStepSize(TSize argValue);

        /// <summary>
        /// Drag junction colors for wires and buses are separate uint values, apart from the auto
        /// and manual junction colors set earlier.
        /// </summary>
        uint Get_WireDragJunctionsColor();
        void Set_WireDragJunctionsColor(uint argValue);

        uint Get_BusDragJunctionsColor();
        void Set_BusDragJunctionsColor(uint argValue);

        /// <summary>
        /// A single bool with a getter and setter; as with the other flags it crosses the boundary
        /// as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SpatialAnalysisDuringDragging();
        void Set_SpatialAnalysisDuringDragging([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// These are the last two slots of the interface, so new members appended after them leave
        /// every existing slot number unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Metafile_OpenEnds();
        void Set_Metafile_OpenEnds([MarshalAs(UnmanagedType.I1)] bool argValue);
    };

} // namespace

#pragma warning restore 1591
