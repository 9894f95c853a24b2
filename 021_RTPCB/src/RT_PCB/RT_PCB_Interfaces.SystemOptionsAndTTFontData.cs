/*
 * Declares two COM interfaces through which managed code calls into native objects. The first
 * exposes a large set of editor option values as paired getters and setters, and the second
 * describes a TrueType font record and its embedding data. Neither holds state on the managed
 * side: each call goes through the native object's vtable by position, so the order of
 * declarations is part of the binary contract. Booleans cross the boundary as single bytes,
 * parameter text as wide-character StringBuilder buffers, and other strings with the runtime's
 * default COM string marshaling.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface identifier the runtime passes to QueryInterface when a native
    /// object is cast to this type, so changing it stops existing native objects from matching.
    /// InterfaceIsIUnknown gives an early-bound vtable with no IDispatch support, so methods are
    /// found only by their position after the three IUnknown entries.
    /// </summary>
    [ComVisible(true)]
    [Guid("E67FDDA7-CCF9-457C-9061-7B79FB7DA1E0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_SystemOptions : IPCB_AbstractOptions
    {
        /// <summary>
        /// The option set's own identifier is read and written through a TOptionsObjectId getter
        /// and setter pair, like most values in this interface.
        /// </summary>
        TOptionsObjectId GetState_ObjectID();
        void SetState_ObjectID(TOptionsObjectId argOId);
        /// <summary>
        /// The StringBuilder is marshaled as a wide-character buffer that the native side can read
        /// and also write back into. The marshaled buffer is sized from the builder's capacity, so
        /// a caller that expects text back should size the builder first. Import takes a TUnit
        /// along with the text, while export takes only the buffer.
        /// </summary>
        void Import_FromParameters(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        /// <summary>
        /// The Version4 and Version3 pairs have the same shape as the unsuffixed pair, with a TUnit
        /// only on import. They are separate vtable slots, so the caller picks the format by
        /// choosing which method to call.
        /// </summary>
        void Import_FromParameters_Version4(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters_Version4([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Import_FromParameters_Version3(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        /// <summary>
        /// Returns the native object's address as a raw pointer. The runtime neither tracks nor
        /// releases it, so it means something only while the underlying object is alive.
        /// </summary>
        IntPtr I_ObjectAddress();
        int GetState_UndoRedoStackSize();
        /// <summary>
        /// Each bool return marked I1 is read as a single byte, where zero is false and any nonzero
        /// byte is true. Without the attribute the marshaler would expect a wider boolean type and
        /// misread the value. The matching setters mark their argument the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_SingleLayerMode();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_LockPreRoutes();
        /// <summary>
        /// Draw mode is stored per object kind. The TObjectId argument selects which entry is read,
        /// and SetState_DrawMode takes the same key before the value.
        /// </summary>
        TDrawMode GetState_DrawMode(TObjectId argOId);
        TFromToDisplayMode GetState_FromTosDisplayMode();
        TFromToDisplayMode GetState_PadTypesDisplayMode();
        int GetState_DraftTrackThreshold();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_CleanRedraw();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShowInvisibleObjects();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_DisplaySpecialStrings();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_RedrawLayerOnToggle();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_UseNetColorForHighlight();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_HighlightFull();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShowAllPrimitivesInHighlightedNets();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_UseTransparent();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_UseDithered();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShowPadNets();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShowPadNumbers();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShowTestPoints();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShowViaNets();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShowViaSpan();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShowStatusInfo();
        int GetState_ShowStatusInterval();
        TGraphicsCursor GetState_BoardCursorType();
        int GetState_TextToRectSize();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_AutoPan();
        /// <summary>
        /// Layer drawing order is read one entry at a time by integer index, and
        /// GetState_LayerDrawingOrderCount gives the number of entries. No bounds check happens on
        /// the managed side; the index goes straight to native code.
        /// </summary>
        Basic.TV7_Layer GetState_LayerDrawingOrder(int argI);
        int GetState_LayerDrawingOrderCount();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_Paste_InSameClass();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_Paste_OnSameLayer();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_Paste_InSameNet();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_Paste_HasSameDesignator();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_RepeatRotateItem();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_RepeatCircular();
        /// <summary>
        /// The repeat offsets are plain floats, and their units are held separately in RepeatXUnit
        /// and RepeatYUnit. A value read here has to be read together with the matching unit
        /// getter.
        /// </summary>
        float GetState_RepeatDegrees();
        float GetState_RepeatX();
        float GetState_RepeatY();
        TUnit GetState_RepeatXUnit();
        TUnit GetState_RepeatYUnit();
        int GetState_RepeatCountDefault();
        /// <summary>
        /// GetState_RepeatInc returns a string, not a number. Under default COM return marshaling
        /// the runtime copies the native string into a managed one and frees the native copy.
        /// </summary>
        string GetState_RepeatInc();
        TSerialParameters GetState_Com1Parameters();
        TSerialParameters GetState_Com2Parameters();
        TSerialParameters GetState_Com3Parameters();
        TSerialParameters GetState_Com4Parameters();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_CheckPatterns();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_CheckComments();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_NetlistReportFile();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_NetlistReportDialog();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_DeleteUnconnectedComps();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_DeleteUnconnectedPrims();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_GlobalEditIncludeArcsWithTracks();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ValidateOnLoad();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_SaveDefs();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_DoOnlineDRC();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_LoopRemoval();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_UseSmartTrackEnds();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_DeleteDeadEnds();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_QuestionDelete();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_QuestionGlobalChange();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_QuestionDrag();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_NearestComponent();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_RemoveDuplicatesOnOutput();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_DuplicateDesignatorsAllowed();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_AutoVia();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_SnapToCentre();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ReportsCSV();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ClickClearsSelection();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_HoldShiftToSelectObjectId(TObjectId argOId);
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_MustHoldShiftToSelect();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_DoubleClickRunsInspector();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_DefaultPrimsPermanent();
        TPcbDragMode GetState_DragMode();
        double GetState_RotationStep();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_OnlySelectVisible();
        int GetState_PlaceShoveDepth();
        /// <summary>
        /// Layer colors have two lookups: this one is keyed by TV6_Layer and
        /// GetState_LayerColors_V7 by Basic.TV7_Layer. Colors throughout this interface are 32-bit
        /// unsigned values.
        /// </summary>
        uint GetState_LayerColors(TV6_Layer argL);
        uint GetState_LayerColors_V7(Basic.TV7_Layer argL);
        TAutoPanMode GetState_AutoPanMode();
        int GetState_AutoPanSmallStep();
        int GetState_AutoPanLargeStep();
        TAutoPanUnit GetState_AutoPanUnit();
        int GetState_AutoPanSpeed();
        TInteractiveRouteMode GetState_InteractiveRouteMode();
        int GetState_PolygonThreshold();
        TPolygonRepourMode GetState_PolygonRepour();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_PlowThroughPolygons();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ProtectLockedPrimitives();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ConfirmSelectionMemoryClear();
        TComponentMoveKind GetState_ComponentMoveKind();
        TSameNamePadstackReplacementMode GetState_SameNamePadstackReplacementMode();
        TSameNamePadstackReplacementMode GetState_PadstackUpdateFromGlobalsOnLoad();
        TPlaneDrawMode GetState_PlaneDrawMode();
        uint GetState_BoardAreaColor();
        uint GetState_BoardLineColor();
        uint GetState_SheetAreaColor();
        uint GetState_SheetLineColor();
        uint GetState_WorkspaceColor1();
        uint GetState_WorkspaceColor2();
        string GetState_DefaultTTFont();
        string GetState_PadViaFontName();
        uint GetState_PadViaFontColor();
        /// <summary>
        /// The font style type is qualified with rt_basic, a different namespace from the Basic
        /// namespace imported above, and the setter uses the same type.
        /// </summary>
        rt_basic.TFontStyles GetState_PadViaFontStyle();
        int GetState_PadViaMinFontSize();
        uint GetState_PadViaFontBkColor();
        int GetState_MinPadViaObjectSizeInPixels();
        TLayerNameDisplayMode GetState_LayerNameDisplayMode();
        /// <summary>
        /// The setters from here through SetState_LayerNameDisplayMode mirror the getters above, in
        /// the same order. Each takes its value as argValue, and keyed setters take the key first.
        /// </summary>
        void SetState_UndoRedoStackSize(int argValue);
        void SetState_SingleLayerMode([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_LockPreRoutes([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DrawMode(TObjectId argOId, TDrawMode argValue);
        void SetState_FromTosDisplayMode(TFromToDisplayMode argValue);
        void SetState_PadTypesDisplayMode(TFromToDisplayMode argValue);
        void SetState_DraftTrackThreshold(int argValue);
        void SetState_CleanRedraw([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowInvisibleObjects([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DisplaySpecialStrings([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_RedrawLayerOnToggle([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UseNetColorForHighlight([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_HighlightFull([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowAllPrimitivesInHighlightedNets([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UseTransparent([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UseDithered([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowPadNets([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowPadNumbers([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowTestPoints([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowViaNets([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowViaSpan([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowStatusInfo([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowStatusInterval(int argValue);
        void SetState_BoardCursorType(TGraphicsCursor argValue);
        void SetState_TextToRectSize(int argValue);
        void SetState_AutoPan([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The setter takes the index before the layer value. SetState_LayerDrawingOrderCount takes
        /// a single integer, named argI, with no layer argument.
        /// </summary>
        void SetState_LayerDrawingOrder(int argI, Basic.TV7_Layer argValue);
        void SetState_LayerDrawingOrderCount(int argI);
        void SetState_Paste_InSameClass([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_Paste_OnSameLayer([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_Paste_InSameNet([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_Paste_HasSameDesignator([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_RepeatRotateItem([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_RepeatCircular([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_RepeatDegrees(float argValue);
        void SetState_RepeatX(float argValue);
        void SetState_RepeatY(float argValue);
        void SetState_RepeatXUnit(TUnit argValue);
        void SetState_RepeatYUnit(TUnit argValue);
        void SetState_RepeatCountDefault(int argValue);
        void SetState_RepeatInc(string argValue);
        void SetState_Com1Parameters(TSerialParameters argValue);
        void SetState_Com2Parameters(TSerialParameters argValue);
        void SetState_Com3Parameters(TSerialParameters argValue);
        void SetState_Com4Parameters(TSerialParameters argValue);
        void SetState_CheckPatterns([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_CheckComments([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_NetlistReportFile([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_NetlistReportDialog([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DeleteUnconnectedComps([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DeleteUnconnectedPrims([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_GlobalEditIncludeArcsWithTracks([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ValidateOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SaveDefs([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DoOnlineDRC([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_LoopRemoval([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UseSmartTrackEnds([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DeleteDeadEnds([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_QuestionDelete([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_QuestionGlobalChange([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_QuestionDrag([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_NearestComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_RemoveDuplicatesOnOutput([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DuplicateDesignatorsAllowed([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_AutoVia([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SnapToCentre([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ReportsCSV([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ClickClearsSelection([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The TObjectId key comes first and the flag second, matching the key taken by
        /// GetState_HoldShiftToSelectObjectId.
        /// </summary>
        void SetState_HoldShiftToSelectObjectId(TObjectId argOId, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_MustHoldShiftToSelect([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DoubleClickRunsInspector([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DefaultPrimsPermanent([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DragMode(TPcbDragMode argValue);
        void SetState_RotationStep(double argValue);
        void SetState_OnlySelectVisible([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_PlaceShoveDepth(int argValue);
        void SetState_LayerColors(TV6_Layer argL, uint argValue);
        void SetState_LayerColors_V7(Basic.TV7_Layer argL, uint argValue);
        void SetState_AutoPanMode(TAutoPanMode argValue);
        void SetState_AutoPanSmallStep(int argValue);
        void SetState_AutoPanLargeStep(int argValue);
        void SetState_AutoPanUnit(TAutoPanUnit argValue);
        void SetState_AutoPanSpeed(int argValue);
        void SetState_InteractiveRouteMode(TInteractiveRouteMode argValue);
        void SetState_PolygonThreshold(int argValue);
        void SetState_PolygonRepour(TPolygonRepourMode argValue);
        void SetState_PlowThroughPolygons([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ProtectLockedPrimitives([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ConfirmSelectionMemoryClear([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ComponentMoveKind(TComponentMoveKind argValue);
        void SetState_SameNamePadstackReplacementMode(TSameNamePadstackReplacementMode argValue);
        void SetState_PadstackUpdateFromGlobalsOnLoad(TSameNamePadstackReplacementMode argValue);
        void SetState_PlaneDrawMode(TPlaneDrawMode argValue);
        void SetState_BoardAreaColor(uint argValue);
        void SetState_BoardLineColor(uint argValue);
        void SetState_SheetAreaColor(uint argValue);
        void SetState_SheetLineColor(uint argValue);
        void SetState_WorkspaceColor1(uint argValue);
        void SetState_WorkspaceColor2(uint argValue);
        void SetState_DefaultTTFont(string argValue);
        void SetState_PadViaFontName(string argValue);
        void SetState_PadViaFontColor(uint argValue);
        void SetState_PadViaFontStyle(rt_basic.TFontStyles argValue);
        void SetState_PadViaMinFontSize(int argValue);
        void SetState_PadViaFontBkColor(uint argValue);
        void SetState_MinPadViaObjectSizeInPixels(int argValue);
        void SetState_LayerNameDisplayMode(TLayerNameDisplayMode argValue);
        void Import_FromIniFile();
        void Export_ToIniFile();
        uint GetState_OriginMarkerColor();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShowComponentRefPoint();
        uint GetState_ComponentRefPointColor();
        void SetState_OriginMarkerColor(uint argValue);
        void SetState_ShowComponentRefPoint([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ComponentRefPointColor(uint argValue);
        /// <summary>
        /// Fractional digit counts are stored per TUnit. The [In] on a by-value int changes nothing
        /// in how it is passed.
        /// </summary>
        void SetState_FractionalDigits(TUnit argUnit, [In] int argDigits);
        int GetState_FractionalDigits(TUnit argUnit);
        
		/// <summary>
		/// MarshalAs(Interface) makes the runtime wrap the returned native pointer in a runtime
		/// callable wrapper typed as IPCB_ModelOptions. The wrapper holds a reference until it is
		/// released or collected.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ModelOptions GetState_ModelOptions();
        
		/// <summary>
		/// Returns an IPCB_LayerIterator, wrapped the same way as the model options.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator LayerColorIterator();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_ShadowsInPCB();
        void SetState_ShadowsInPCB([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_AmbiguityMenu();
        void SetState_AmbiguityMenu([MarshalAs(UnmanagedType.I1)] bool argValue);
        int GetState_AmbiguityThreshold();
        void SetState_AmbiguityThreshold(int argValue);
        int GetState_HighlightObjectsBlend();
        void SetState_HighlightObjectsBlend(int argValue);
        int GetState_FilteredObjectsBlend();
        void SetState_FilteredObjectsBlend(int argValue);
        int GetState_BackgroundMaskLevel();
        void SetState_BackgroundMaskLevel(int argValue);
        uint GetState_FirstDimensionLine();
        uint GetState_SecondDimensionLine();
        uint GetState_AreaRectangleSelectionColor();
        uint GetState_TouchRectangleSelectionColor();
        uint GetState_RouteGuideColor();
        uint GetState_HighlightColor();
        void SetState_FirstDimensionLine(uint argValue);
        void SetState_SecondDimensionLine(uint argValue);
        void SetState_AreaRectangleSelectionColor(uint argValue);
        void SetState_TouchRectangleSelectionColor(uint argValue);
        void SetState_RouteGuideColor(uint argValue);
        void SetState_HighlightColor(uint argValue);
        uint GetState_WaivedDRCErrorColor();
        void SetState_WaivedDRCErrorColor(uint argValue);
        uint GetState_WaivedViolationColor();
        void SetState_WaivedViolationColor(uint argValue);
        TVertexAction GetState_DragVertexAction();
        void SetState_DragVertexAction(TVertexAction argValue);
        int GetState_PadEntryStability();
        void SetState_PadEntryStability(int argValue);
        THuggingStyle GetState_HuggingStyle();
        void SetState_HuggingStyle(THuggingStyle argValue);
        double GetState_MiterSize();
        void SetState_MiterSize(double argValue);
        double GetState_MinimumArcSize();
        void SetState_MinimumArcSize(double argValue);
    }

    /// <summary>
    /// Interface for a TrueType font record, with its own Guid. It derives from no other interface,
    /// so its vtable holds the three IUnknown slots followed by these methods in declared order.
    /// </summary>
    [ComVisible(true)]
    [Guid("3F8D19C9-4ED0-48BD-BB57-34D402D53E4B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_TTFontData
    {
        /// <summary>
        /// As in the options interface, the raw address comes back with no ownership attached.
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// Returns a pointer to the font data and writes its length through argDataSize. The
        /// managed caller gets only an IntPtr, so reading the bytes means copying argDataSize bytes
        /// from it, for example with Marshal.Copy; a size of zero leaves nothing to copy.
        /// </summary>
        IntPtr GetEmbeddedFontData(ref int argDataSize);
        [return: MarshalAs(UnmanagedType.I1)]

        bool IsEmbedded();
        /// <summary>
        /// IsEmbeddedInDocument takes the board as a raw IntPtr rather than an interface, so the
        /// caller must supply a native address, not a managed wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]

        bool IsEmbeddedInDocument([In] IntPtr argBoard);
        [return: MarshalAs(UnmanagedType.I1)]

        bool FontExists();
        /// <summary>
        /// IsSame compares against a face name, bold and italic flags, and a one-byte character
        /// set. Both flags are marshaled as single bytes like the return value, and the byte type
        /// matches GetState_CharSet.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]

        bool IsSame([In] string argFaceName, [In, MarshalAs(UnmanagedType.I1)] bool argBold, [In, MarshalAs(UnmanagedType.I1)] bool argItalic, [In] byte argCharSet);
        /// <summary>
        /// The three name getters return strings under default COM return marshaling, which copies
        /// each native string into a managed one.
        /// </summary>
        string GetState_FontFullName();
        string GetState_FontFaceName();
        string GetState_FontStyleName();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_Bold();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_Italic();
        [return: MarshalAs(UnmanagedType.I1)]

        bool GetState_CanEmbed();
        /// <summary>
        /// The embedded font handle is a raw IntPtr whose lifetime the runtime does not manage.
        /// </summary>
        IntPtr GetState_EmbeddedFontHandle();
        byte GetState_CharSet();
        int GetState_RefCount();
        /// <summary>
        /// AddRef and Release here are ordinary methods in slots after the IUnknown entries. They
        /// are not the IUnknown methods the runtime calls on the wrapper, so calling them leaves
        /// the wrapper's own reference unchanged. Each returns an int, and GetState_RefCount reads
        /// a count from the same object.
        /// </summary>
        int AddRef();
        int Release();
    }
}
