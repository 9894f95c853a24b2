/*
 * Declares the COM contract through which native code and .NET read and change schematic editor
 * preferences. Most members are Get_/Set_ pairs over colours, flags, sizes, names and
 * enumerations. A second group manages grid presets separately for each unit system. Because the
 * interface derives from IUnknown, callers bind to each method by its position in declaration
 * order, not by name. The getters come first, then the setters, then the grid-preset calls, then
 * later pairs added two at a time. Any reordering, insertion or removal moves every member after
 * it and breaks existing callers.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// InterfaceIsIUnknown gives the interface a plain vtable with no IDispatch, so a caller
    /// reaches each method by slot. The first member declared here sits at slot 3, after
    /// QueryInterface, AddRef and Release. The Guid is the identifier QueryInterface is asked for,
    /// so changing it stops existing callers from finding the interface. No member sets
    /// PreserveSig, so each native method returns an HRESULT and passes the declared return value
    /// back through a trailing out parameter. A failing HRESULT reaches managed code as an
    /// exception.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("6F761019-8FDC-4E90-B70F-A47ADDD3AF79")]
    public interface IPreferences
    {
        /// <summary>
        /// The StringBuilder goes across as a wide-character buffer that the callee may also write
        /// into. The caller must give it enough Capacity beforehand for anything written back. I1
        /// marshals the result as a single byte rather than the default VARIANT_BOOL. Every other
        /// bool in this interface uses the same one-byte form, in both directions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);
        /// <summary>
        /// Takes no arguments, so whatever it reads comes from the implementation's own state
        /// rather than from the caller. The only result is the one-byte success flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        /// <summary>
        /// Colours in this interface are plain 32-bit unsigned values with no marshaling attribute.
        /// They cross unchanged, and no channel layout is defined at this level.
        /// </summary>
        UInt32 Get_SelectionColor();
        UInt32 Get_MultiSelectionColor();
        UInt32 Get_ResizeColor();
        UInt32 Get_TranslateRotateColor();
        UInt32 Get_VisibleGridColor();
        /// <summary>
        /// Paired with Get_VisibleGridColor above. The two are read and set independently, so
        /// writing the colour does not, through this contract, change this flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_VisibleGridColorSetByUser();
        Rt_Schematic.TVisibleGrid Get_VisibleGridStyle();
        Rt_Schematic.TCursorShape Get_GraphicsCursorStyle();
        Rt_Schematic.TOrcadFootPrint Get_OrcadFootPrint();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SnapToCenter();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_UseOrcadPortWidth();
        Int32 Get_AutoBackupTime();
        Int32 Get_AutoBackupFileCount();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SelectionReference();
        Int32 Get_UndoRedoStackSize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_GroupUndo();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DynamicCompiler();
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
        Rt_Schematic.TSuperscriptMode Get_SuperscriptDesignator();
        Rt_Schematic.TSuperscriptMode Get_SuperscriptNetLabel();
        Rt_Schematic.TSuperscriptMode Get_SuperscriptPort();
        Rt_Schematic.TSuperscriptMode Get_SuperscriptSheetNumber();
        Rt_Schematic.TSuperscriptMode Get_SuperscriptDocumentNumber();
        Int32 Get_PhysicalViewDimLevel();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ConvertSpecialStrings();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_MaintainOrthogonal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DisplayPrinterFonts();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AutoZoom();
        Int32 Get_HotSpotGridDistance();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SnapToHotSpot();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_BreakWiresAtAutojunctions();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_OptimizePolylines();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ComponentsCutWires();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AddTemplateToClipBoard();
        Rt_Schematic.TAutoPanStyle Get_AutoPanStyle();
        Int32 Get_AutoPanJumpDistance();
        Int32 Get_AutoPanShiftJumpDistance();
        Int32 Get_PinNameMargin();
        Int32 Get_PinNumberMargin();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ShowPinDirection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ShowPortDirection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_UnconnectedLeft2Right();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_RenderTextUsingGDIP();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ShowSheetEntryDirection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AutoSheetEntries();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DefaultPrimsPermanent();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_IgnoreSelection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ClickClearsSelection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DoubleClickRunsInspector();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ShowPinDesignator();
        Int32 Get_MultiPartNamingMethod();
        /// <summary>
        /// The string comes back as a BSTR, which the interop layer turns into a managed string.
        /// Every string getter here uses this form.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_MultiPartSeparator();
        Int32 Get_Sensitivity();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SingleSlashNegation();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_RunInPlaceEditing();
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
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Metafile_OpenEnds();
        /// <summary>
        /// This and the next getter return enumerations from namespaces other than Rt_Schematic.
        /// Their setters take the same types, so a change to either enumeration's underlying values
        /// changes what crosses this boundary.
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
        bool Get_StringIncRemoveLeadingZero();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_MarkManualParameters();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_CtrlDbleClickGoesDown();
        /// <summary>
        /// A value is stored per object kind rather than as a single setting. The matching setter,
        /// Set_PrimitivePriority, takes the same id plus the new value.
        /// </summary>
        Int32 Get_PrimitivePriority(Rt_Schematic.TObjectId argId);
        /// <summary>
        /// The five sheet-style getters take the sheet style to ask about and have no matching
        /// setters in this interface. Only the default style itself can be changed, through
        /// Set_DefaultSheetStyle.
        /// </summary>
        Int32 Get_SheetStyle_XSize(Rt_Schematic.TSheetStyle argS);
        Int32 Get_SheetStyle_YSize(Rt_Schematic.TSheetStyle argS);
        Int32 Get_SheetStyle_XZones(Rt_Schematic.TSheetStyle argS);
        Int32 Get_SheetStyle_YZones(Rt_Schematic.TSheetStyle argS);
        Int32 Get_SheetStyle_MarginWidth(Rt_Schematic.TSheetStyle argS);
        Rt_Schematic.TPolylineCutterMode Get_PolylineCutterMode();
        Int32 Get_CutterGridSizeMultiple();
        Int32 Get_CutterFixedLength();
        Rt_Schematic.TShowCutterBoxMode Get_ShowCutterBoxMode();
        Rt_Schematic.TShowCutterMarkersMode Get_ShowCutterMarkersMode();
        /// <summary>
        /// Declared void with no arguments, so it returns nothing despite the Get_ in its name. Its
        /// suffix matches its zero-based position among this interface's members (94). Removing it
        /// would shift Get_HoldShiftToSelectObjectSet and every later member down one slot.
        /// </summary>
        void DoNotUse_Get_ActivePage_94();
        /// <summary>
        /// Returned by value here, while the matching setter takes the set by reference. The two
        /// directions therefore marshal differently.
        /// </summary>
        Rt_Schematic.TObjectSet Get_HoldShiftToSelectObjectSet();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_MustHoldShiftToSelect();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_PlacementDim();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_PlacementZoom();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_PlacementThicken();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_EditLocationDim();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_EditLocationZoom();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_EditLocationThicken();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_EditPropertyDim();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_EditPropertyZoom();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_EditPropertyThicken();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_EditInPlaceDim();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_EditInPlaceZoomText();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AF_EditInPlaceZoomConnection();
        Int32 Get_AF_DimLevel();
        Int32 Get_AF_ThickenDelay();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ConvertCrossJunctions();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DisplayCrossOvers();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ShowHints();
        Rt_Schematic.TSheetStyle Get_DefaultSheetStyle();
        /// <summary>
        /// Display flag and colour are both kept per error level. Each setter takes the level
        /// first, then the value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ViolationDisplayByLevel(RT_ClientServerInterface.TErrorLevel argLevel);
        UInt32 Get_ViolationColorByLevel(RT_ClientServerInterface.TErrorLevel argLevel);
        /// <summary>
        /// The three junction kinds, wire auto, bus auto and manual, each have their own size,
        /// colour and display getter and setter. None of them reads from another.
        /// </summary>
        Rt_Schematic.TSize Get_WireAutoJunctionsSize();
        UInt32 Get_WireAutoJunctionsColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_WireAutoJunctionsDisplay();
        Rt_Schematic.TSize Get_BusAutoJunctionsSize();
        UInt32 Get_BusAutoJunctionsColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_BusAutoJunctionsDisplay();
        Rt_Schematic.TSize Get_ManualJunctionsSize();
        UInt32 Get_ManualJunctionsColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ManualJunctionsDisplay();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AlwaysDrag();
        /// <summary>
        /// Has a setter, unlike Get_DefaultUnitSystem a few members below, which can only be read
        /// through this interface.
        /// </summary>
        Rt_Schematic.TUnit Get_DefaultUnit();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DisplayStringsAsRotated();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_UseIntelligentWirer();
        Rt_Schematic.TUnitSystem Get_DefaultUnitSystem();
        Rt_Schematic.TLibraryAutoZoom Get_LibraryAutoZoom();
        Int32 Get_LibraryAutoZoomPrecision();
        /// <summary>
        /// Returns a raw pointer with no marshaling. The managed side gets no type for the data
        /// behind it, and the contract defines nothing about who frees it.
        /// </summary>
        IntPtr Get_MouseConfigurationOptions();
        Rt_Schematic.TCrossRefSheetStyle Get_CrossRefSheetStyle();
        Rt_Schematic.TCrossRefLocationStyle Get_CrossRefLocationStyle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ProtectGraphicallyLockedObjects();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_AllowDeviceSheetEditing();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_WatermarkDeviceSheet();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_WatermarkReadOnlySheet();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_UseHarnessColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ResetPartsDesignatorsOnPaste();
        /// <summary>
        /// Declared void with no arguments, and its suffix matches its zero-based position (142).
        /// It keeps Get_RefactorNormalSymbolTarget and everything after it at their existing slots.
        /// </summary>
        void DoNotUse_Get_RefactorNormalSymbolPath_142();
        Rt_Schematic.TRefactorNormalSymbolTarget Get_RefactorNormalSymbolTarget();
        Rt_Schematic.TRefactorDeviceSymbolTarget Get_RefactorDeviceSymbolTarget();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DefaultPrimOverridesLibraryComment();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DefaultPrimOverridesLibraryDesignator();
        /// <summary>
        /// The setters start here and run broadly in the same order as the getters above. Each
        /// takes the new value as argValue.
        /// </summary>
        void Set_SelectionColor(UInt32 argValue);
        void Set_MultiSelectionColor(UInt32 argValue);
        void Set_ResizeColor(UInt32 argValue);
        void Set_TranslateRotateColor(UInt32 argValue);
        void Set_VisibleGridColor(UInt32 argValue);
        void Set_VisibleGridColorSetByUser([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_VisibleGridStyle(Rt_Schematic.TVisibleGrid argValue);
        void Set_GraphicsCursorStyle(Rt_Schematic.TCursorShape argValue);
        void Set_OrcadFootPrint(Rt_Schematic.TOrcadFootPrint argValue);
        void Set_SnapToCenter([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_UseOrcadPortWidth([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AutoBackupTime(Int32 argValue);
        void Set_AutoBackupFileCount(Int32 argValue);
        void Set_SelectionReference([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_UndoRedoStackSize(Int32 argValue);
        void Set_GroupUndo([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DynamicCompiler([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ExpandComponentDesignators([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ExpandNetLabelsText([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ExpandPortsName([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ExpandSheetNumber([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ExpandDocumentNumber([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_SuperscriptDesignator(Rt_Schematic.TSuperscriptMode argValue);
        void Set_SuperscriptNetLabel(Rt_Schematic.TSuperscriptMode argValue);
        void Set_SuperscriptPort(Rt_Schematic.TSuperscriptMode argValue);
        void Set_SuperscriptSheetNumber(Rt_Schematic.TSuperscriptMode argValue);
        void Set_SuperscriptDocumentNumber(Rt_Schematic.TSuperscriptMode argValue);
        void Set_PhysicalViewDimLevel(Int32 argValue);
        void Set_ConvertSpecialStrings([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_MaintainOrthogonal([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DisplayPrinterFonts([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AutoZoom([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_HotSpotGridDistance(Int32 argValue);
        void Set_SnapToHotSpot([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_BreakWiresAtAutojunctions([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_OptimizePolylines([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ComponentsCutWires([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AddTemplateToClipBoard([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AutoPanStyle(Rt_Schematic.TAutoPanStyle argValue);
        void Set_AutoPanJumpDistance(Int32 argValue);
        void Set_AutoPanShiftJumpDistance(Int32 argValue);
        void Set_PinNameMargin(Int32 argValue);
        void Set_PinNumberMargin(Int32 argValue);
        void Set_ShowPinDirection([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ShowPortDirection([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_UnconnectedLeft2Right([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_RenderTextUsingGDIP([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ShowSheetEntryDirection([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AutoSheetEntries([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DefaultPrimsPermanent([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_IgnoreSelection([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ClickClearsSelection([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DoubleClickRunsInspector([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ShowPinDesignator([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_MultiPartNamingMethod(Int32 argValue);
        /// <summary>
        /// String arguments are passed as a BSTR that the interop layer allocates and releases
        /// around the call.
        /// </summary>
        void Set_MultiPartSeparator([MarshalAs(UnmanagedType.BStr)] string argValue);
        void Set_Sensitivity(Int32 argValue);
        void Set_SingleSlashNegation([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_RunInPlaceEditing([MarshalAs(UnmanagedType.I1)] bool argValue);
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
        void Set_Metafile_OpenEnds([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DocumentScope(rt_basic.TChosenDocumentScope argValue);
        void Set_LibraryScope(RT_Workspace.TLibraryScope argValue);
        void Set_ConfirmSelectionMemoryClear([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_LastModelType([MarshalAs(UnmanagedType.BStr)] string argValue);
        void Set_StringIncA([MarshalAs(UnmanagedType.BStr)] string argValue);
        void Set_StringIncB([MarshalAs(UnmanagedType.BStr)] string argValue);
        void Set_StringIncRemoveLeadingZero([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_MarkManualParameters([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_CtrlDbleClickGoesDown([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Keyed by the same object id that Get_PrimitivePriority takes, with the value second.
        /// </summary>
        void Set_PrimitivePriority(Rt_Schematic.TObjectId argId, Int32 argValue);
        void Set_PolylineCutterMode(Rt_Schematic.TPolylineCutterMode argValue);
        void Set_CutterGridSizeMultiple(Int32 argValue);
        void Set_CutterFixedLength(Int32 argValue);
        void Set_ShowCutterBoxMode(Rt_Schematic.TShowCutterBoxMode argValue);
        void Set_ShowCutterMarkersMode(Rt_Schematic.TShowCutterMarkersMode argValue);
        /// <summary>
        /// Void with no arguments and suffix 234, matching its zero-based position. It keeps
        /// Set_HoldShiftToSelectObjectSet and all later setters at their slots.
        /// </summary>
        void DoNotUse_Set_ActivePage_234();
        /// <summary>
        /// Passed by reference so the callee receives a pointer to the caller's value. [In] marks
        /// the data as flowing only into the call, so changes the callee makes are not copied back.
        /// </summary>
        void Set_HoldShiftToSelectObjectSet([In] ref Rt_Schematic.TObjectSet argValue);
        void Set_MustHoldShiftToSelect([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_PlacementDim([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_PlacementZoom([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_PlacementThicken([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_EditLocationDim([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_EditLocationZoom([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_EditLocationThicken([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_EditPropertyDim([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_EditPropertyZoom([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_EditPropertyThicken([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_EditInPlaceDim([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_EditInPlaceZoomText([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_EditInPlaceZoomConnection([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AF_DimLevel(Int32 argValue);
        void Set_AF_ThickenDelay(Int32 argValue);
        void Set_ConvertCrossJunctions([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DisplayCrossOvers([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ShowHints([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DefaultSheetStyle(Rt_Schematic.TSheetStyle argValue);
        /// <summary>
        /// Takes the error level first, the same key that Get_ViolationDisplayByLevel uses, so each
        /// level can be switched on or off on its own.
        /// </summary>
        void Set_ViolationDisplayByLevel(RT_ClientServerInterface.TErrorLevel argLevel, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ViolationColorByLevel(RT_ClientServerInterface.TErrorLevel argLevel, UInt32 argValue);
        void Set_WireAutoJunctionsSize(Rt_Schematic.TSize argValue);
        void Set_WireAutoJunctionsColor(UInt32 argValue);
        void Set_WireAutoJunctionsDisplay([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_BusAutoJunctionsSize(Rt_Schematic.TSize argValue);
        void Set_BusAutoJunctionsColor(UInt32 argValue);
        void Set_BusAutoJunctionsDisplay([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ManualJunctionsSize(Rt_Schematic.TSize argValue);
        void Set_ManualJunctionsColor(UInt32 argValue);
        void Set_ManualJunctionsDisplay([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AlwaysDrag([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DefaultUnit(Rt_Schematic.TUnit argValue);
        void Set_DisplayStringsAsRotated([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_UseIntelligentWirer([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_LibraryAutoZoom(Rt_Schematic.TLibraryAutoZoom argValue);
        void Set_LibraryAutoZoomPrecision(Int32 argValue);
        void Set_CrossRefSheetStyle(Rt_Schematic.TCrossRefSheetStyle argValue);
        void Set_CrossRefLocationStyle(Rt_Schematic.TCrossRefLocationStyle argValue);
        /// <summary>
        /// The grid-preset calls all take a unit system, so each system's presets are read, added,
        /// selected and reset through the same methods without affecting the others. Presets come
        /// back as interface pointers, so the caller holds a reference to an IGridSetting object,
        /// not a copy of its data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.IGridSetting GetCurrentGridPreset(Rt_Schematic.TUnitSystem argUnit);
        Int32 GetCurrentGridPresetIndex(Rt_Schematic.TUnitSystem argUnit);
        /// <summary>
        /// Returns a count for one unit system. GridPresetAt takes the same unit system with an
        /// index, so enumerating one system's presets means pairing the two calls with the same
        /// argUnit.
        /// </summary>
        Int32 GridPresetsCount(Rt_Schematic.TUnitSystem argUnit);
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.IGridSetting GridPresetAt(Rt_Schematic.TUnitSystem argUnit, Int32 argnIndex);
        /// <summary>
        /// Returns a new IGridSetting for the given unit system. This contract does not say whether
        /// creating one also adds it, and AddGridPreset is a separate call that takes a preset
        /// object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.IGridSetting CreateGridPreset(Rt_Schematic.TUnitSystem argUnit);
        void AddGridPreset(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.IGridSetting argGridPreset);
        void SetCurrentGridPresetIndex(Rt_Schematic.TUnitSystem argUnit, Int32 argIndex);
        /// <summary>
        /// Moves the current preset for one unit system. argReverse is the only way to choose the
        /// direction, and it is marshaled as a one-byte bool.
        /// </summary>
        void ToggleCurrentGridPreset(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argReverse);
        /// <summary>
        /// FreeAllGridPresets and ClearAllGridPresets are separate slots with the same signature.
        /// Callers must choose between them by name, since their difference is not visible at this
        /// level.
        /// </summary>
        void FreeAllGridPresets(Rt_Schematic.TUnitSystem argUnit);
        void ClearAllGridPresets(Rt_Schematic.TUnitSystem argUnit);
        /// <summary>
        /// The only grid-preset call that takes the unit system second, after the preset value.
        /// Swapping the arguments during an edit would not be caught if the two enumerations share
        /// an underlying type.
        /// </summary>
        void SetGridPresetsToDefault(Rt_Schematic.TGridPreset argGridPreset, Rt_Schematic.TUnitSystem argUnit);
        /// <summary>
        /// These setters sit after the grid-preset block, well away from their getters. Moving them
        /// next to the getters would change their slots.
        /// </summary>
        void Set_ProtectGraphicallyLockedObjects([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_AllowDeviceSheetEditing([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_WatermarkDeviceSheet([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_WatermarkReadOnlySheet([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_UseHarnessColor([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_ResetPartsDesignatorsOnPaste([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Void with no arguments and suffix 291, matching its zero-based position. It holds the
        /// slot between Set_ResetPartsDesignatorsOnPaste and Set_RefactorNormalSymbolTarget.
        /// </summary>
        void DoNotUse_Set_RefactorNormalSymbolPath_291();
        void Set_RefactorNormalSymbolTarget(Rt_Schematic.TRefactorNormalSymbolTarget argValue);
        void Set_RefactorDeviceSymbolTarget(Rt_Schematic.TRefactorDeviceSymbolTarget argValue);
        void Set_DefaultPrimOverridesLibraryComment([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Set_DefaultPrimOverridesLibraryDesignator([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// This and the next member, suffixes 296 and 297, also match their positions. Both are
        /// void with no arguments, and together they keep the getter and setter pairs below at
        /// their slots.
        /// </summary>
        void DoNotUse_GetStateString_HoldShiftToSelectObjectId_296();
        void DoNotUse_SetStateFromString_HoldShiftToSelectObjectId_297();
        /// <summary>
        /// From here on each getter is declared directly before its setter. New members must keep
        /// being added at the end so earlier slots stay where they are.
        /// </summary>
        Rt_Schematic.TSize Get_DragStepSize();
        void Set_DragStepSize(Rt_Schematic.TSize argValue);
        UInt32 Get_WireDragJunctionsColor();
        void Set_WireDragJunctionsColor(UInt32 argValue);
        UInt32 Get_BusDragJunctionsColor();
        void Set_BusDragJunctionsColor(UInt32 argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_SpatialAnalysisDuringDragging();
        void Set_SpatialAnalysisDuringDragging([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_NetColorOverride();
        void Set_NetColorOverride([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_DisplayOpenEnds();
        void Set_DisplayOpenEnds([MarshalAs(UnmanagedType.I1)] bool argValue);
        UInt32 Get_OpenEndsColor();
        void Set_OpenEndsColor(UInt32 argValue);
        /// <summary>
        /// Takes a colour and returns a colour rather than reading a stored setting. The
        /// transformation is not visible in this contract.
        /// </summary>
        UInt32 SmartVisibleGridColor(UInt32 argreaColor);
        /// <summary>
        /// argDocumentKind is an input-only BSTR. A separate selection-filter interface comes back
        /// for the given document kind.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_SelectionFilter GetInspectorSelectionFilter([In, MarshalAs(UnmanagedType.BStr)] string argDocumentKind);
        /// <summary>
        /// One of the last getter and setter pairs in declaration order, together with the
        /// empty-value text colour pair below it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_ReplaceEmptyValueWithName();
        void Set_ReplaceEmptyValueWithName([MarshalAs(UnmanagedType.I1)] bool argValue);
        UInt32 Get_EmptyValueTextColor();
        void Set_EmptyValueTextColor(UInt32 argValue);
    }
}
