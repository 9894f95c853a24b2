/*
 * Defines the schematic layer's enumeration types and one rectangle struct; there is no executable
 * code, so all behaviour comes from the numbers given to names. Every enum member carries an
 * explicit value, either a literal or another member's name, so reordering or inserting lines
 * never renumbers values that are already stored or passed around. In most enums a first block
 * counts up from 0, and a second block after the caller-names comment either aliases a first-block
 * member or takes a fresh number above it, so several names can share one value while
 * similar-looking names can differ. Because aliases share values, conversion goes by number:
 * Enum.ToString shows only one of the names for a shared value, Enum.Parse accepts every name, and
 * a switch cannot list two aliases as separate case labels. No enum is marked as a flags type, and
 * default(T), a zeroed field or an unset array slot reads as the member whose value is 0.
 */
namespace Rt_Schematic
{
    /// <summary>
    /// Twenty-seven members numbered 0 to 26 with no aliases, so each number maps back to exactly
    /// one name; eBrowserAll at 0 is what an unset TBrowserMode reads as.
    /// </summary>
    public enum TBrowserMode
    {
        eBrowserAll = 0,
        eBrowserBusEntry = 1,
        eBrowserBus = 2,
        eBrowserErrorMarker = 3,
        eBrowserImage = 4,
        eBrowserJunction = 5,
        eBrowserLabel = 6,
        eBrowserNetIdentifiers = 7,
        eBrowserNetLabel = 8,
        eBrowserLibRef = 9,
        eBrowserComponents = 10,
        eBrowserComponentParameters = 11,
        eBrowserSheetSymbolParameters = 12,
        eBrowserPortParameters = 13,
        eBrowserParameters = 14,
        eBrowserParameterSets = 15,
        eBrowserPinsAndParts = 16,
        eBrowserPins = 17,
        eBrowserHierarchyNets = 18,
        eBrowserPort = 19,
        eBrowserPowerObject = 20,
        eBrowserSheetEntry = 21,
        eBrowserSheetSymbol = 22,
        eBrowserSheetFileName = 23,
        eBrowserNoERC = 24,
        eBrowserTextFrame = 25,
        eBrowserWire = 26,
    }

    /// <summary>
    /// Four values, 0 to 3, with no aliases; the name under the caller-names comment takes 2 and
    /// eBusTextStyle_Short after it takes 3, so the numbers do not group names by the block they
    /// came from.
    /// </summary>
    public enum TBusTextStyle
    {
        eBusTextStyle_Full = 0,
        eBusTextStyle_Prefix = 1,
        // Names the callers use for these members.
        TBusTextStyle_None = 2,
        eBusTextStyle_Short = 3,
    }

    /// <summary>
    /// Only two values; the default 0 is eMainWindow, so a field that is never set compares equal
    /// to eMainWindow.
    /// </summary>
    public enum TChildOrMainWindow
    {
        eMainWindow = 0,
        eCurrentMDIChild = 1,
    }

    /// <summary>
    /// Four display values 0 to 3 with no aliases; eCompBlock is the zero default.
    /// </summary>
    public enum TComponentDisplay
    {
        eCompBlock = 0,
        eCompDevice = 1,
        eCompPower = 2,
        eCompSymbol = 3,
    }

    /// <summary>
    /// Search scopes 0 to 2 with no aliases; an unset value reads as
    /// eComponentSearchScopeSpecifiedPath.
    /// </summary>
    public enum TComponentSearchScope
    {
        eComponentSearchScopeSpecifiedPath = 0,
        eComponentSearchScopeListedLibraries = 1,
        eComponentSearchScopeAllDrives = 2,
    }

    /// <summary>
    /// The first three members, 0 to 2, are followed by four caller names with fresh values 3 to 6;
    /// none of them aliases an earlier member, so CONNECTION_TYPE_DOT (5), for example, never
    /// equals eConnectionNode_Hidden (2).
    /// </summary>
    public enum TConnectionNodeType
    {
        eConnectionNode_IntraSheetLink = 0,
        eConnectionNode_InterSheetLink = 1,
        eConnectionNode_Hidden = 2,
        // Names the callers use for these members.
        CONNECTIONNODETYPE_NONE = 3,
        CONNECTION_TYPE_CIRCLE = 4,
        CONNECTION_TYPE_DOT = 5,
        CONNECTION_TYPE_SQUARE = 6,
    }

    /// <summary>
    /// Two scopes; eConnectivity_ConnectionOnly at 0 is the default.
    /// </summary>
    public enum TConnectivityScope
    {
        eConnectivity_ConnectionOnly = 0,
        eConnectivity_WholeNet = 1,
    }

    /// <summary>
    /// Connector kinds 0 to 2 with no aliases; eConnectorKind_Poly is the zero default.
    /// </summary>
    public enum TConnectorKind
    {
        eConnectorKind_Poly = 0,
        eConnectorKind_Arrow = 1,
        eConnectorKind_Round = 2,
    }

    /// <summary>
    /// eConnectorState_Unknown takes 0, so a connector state that was never assigned reads as
    /// Unknown rather than Male or Female.
    /// </summary>
    public enum TConnectorState
    {
        eConnectorState_Unknown = 0,
        eConnectorState_Male = 1,
        eConnectorState_Female = 2,
    }

    /// <summary>
    /// In both cross-reference style enums the None member is 0, so an unset style reads as None;
    /// the other two members are 1 and 2 in declaration order.
    /// </summary>
    public enum TCrossRefLocationStyle
    {
        eCrossRefLocationNone = 0,
        eCrossRefLocationZone = 1,
        eCrossRefLocationXY = 2,
    }

    public enum TCrossRefSheetStyle
    {
        eCrossRefSheetNone = 0,
        eCrossRefSheetName = 1,
        eCrossRefSheetNumber = 2,
    }

    /// <summary>
    /// Flag is a third value (2), not an alias of either side, so a comparison against
    /// eCrossSheetLeft or eCrossSheetRight alone is false for it.
    /// </summary>
    public enum TCrossSheetConnectorStyle
    {
        eCrossSheetLeft = 0,
        eCrossSheetRight = 1,
        // Names the callers use for these members.
        Flag = 2,
    }

    /// <summary>
    /// cmLeft and cmRight alias eCursorLeft (0) and eCursorRight (1), but cmDown is 4 and cmUp is
    /// 5, fresh values that equal neither eCursorBottom (3) nor eCursorTop (2); comparing cmUp with
    /// eCursorTop, for example, tests 5 against 2 and is false.
    /// </summary>
    public enum TCursorMove
    {
        eCursorLeft = 0,
        eCursorRight = 1,
        eCursorTop = 2,
        eCursorBottom = 3,
        // Names the callers use for these members.
        cmDown = 4,
        /// <summary>
        /// Because cmLeft shares 0 with eCursorLeft, formatting the value 0 as text yields just one
        /// of the two names, and the enum does not fix which one.
        /// </summary>
        cmLeft = eCursorLeft,
        cmRight = eCursorRight,
        cmUp = 5,
    }

    /// <summary>
    /// Nine shapes with distinct values 0 to 8 and no aliases; the caller names csCrossHair through
    /// eCursorShape_SmallCross take 4 to 8 rather than mapping onto the four first-block shapes.
    /// </summary>
    public enum TCursorShape
    {
        eLargeCursor90 = 0,
        eSmallCursor90 = 1,
        eSmallCursor45 = 2,
        eTinyCursor45 = 3,
        // Names the callers use for these members.
        csCrossHair = 4,
        csFullCross = 5,
        csSmallTiltedCross = 6,
        csTiltedCross = 7,
        eCursorShape_SmallCross = 8,
    }

    /// <summary>
    /// Import modes 0 to 2 with no aliases; eImportModeAdd is the zero default.
    /// </summary>
    public enum TDatabaseImportMode
    {
        eImportModeAdd = 0,
        eImportModeUpdate = 1,
        eImportModeUpdateAdd = 2,
    }

    /// <summary>
    /// Draw modes 0 to 2 with eDrawFull as the zero default.
    /// </summary>
    public enum TDrawMode
    {
        eDrawFull = 0,
        eDrawDraft = 1,
        eDrawHidden = 2,
    }

    /// <summary>
    /// dqBestQuality is 2, a third value separate from eFullQuality (0), so a comparison with
    /// eFullQuality is false for it.
    /// </summary>
    public enum TDrawQuality
    {
        eFullQuality = 0,
        eDraftQuality = 1,
        // Names the callers use for these members.
        dqBestQuality = 2,
    }

    /// <summary>
    /// eEditAction_DontCare takes 0, so an unset action compares equal to DontCare; the four named
    /// actions are 1 to 4.
    /// </summary>
    public enum TEditingAction
    {
        eEditAction_DontCare = 0,
        eEditAction_Move = 1,
        eEditAction_Change = 2,
        eEditAction_Delete = 3,
        eEditAction_Select = 4,
    }

    /// <summary>
    /// eNone (3), eObject (4) and eUndefined (5) are separate from xNoObjectId (0), so a zeroed
    /// TExtendedObjectId equals xNoObjectId and not eNone.
    /// </summary>
    public enum TExtendedObjectId
    {
        xNoObjectId = 0,
        xIntelligentWire = 1,
        xReviewGraphicalObject = 2,
        // Names the callers use for these members.
        eNone = 3,
        eObject = 4,
        eUndefined = 5,
    }

    /// <summary>
    /// State shapes 0 to 4 with no aliases; fsmEllipse is the zero default.
    /// </summary>
    public enum TFSMStateShape
    {
        fsmEllipse = 0,
        fsmRectangle = 1,
        fsmRoundRect = 2,
        fsmParallelogram = 3,
        fsmDiamond = 4,
    }

    /// <summary>
    /// Transition shapes 0 to 2; tsBezier is the zero default.
    /// </summary>
    public enum TFSMTransitionShape
    {
        tsBezier = 0,
        tsLine = 1,
        tsPolyline = 2,
    }

    /// <summary>
    /// The file kinds run 0 to 12, and eUnknownFile at 13 closes the first block; of the caller
    /// names, one aliases 5 and the other three take 14 to 16, so a range test such as value &lt;=
    /// eUnknownFile accepts the alias but rejects those three.
    /// </summary>
    public enum TFileKind
    {
        eCylelorDOSBinarySchematic = 0,
        eCylelorAsciiSchematicFile_v40 = 1,
        eCylelorAsciiSchematicFile_v50 = 2,
        eCylelorBinarySchematicFile_v40 = 3,
        eCylelorBinarySchematicFile_v50 = 4,
        eCylelorAsciiSchematicLibraryFile = 5,
        eCylelorBinarySchematicLibraryFile_v40 = 6,
        eCylelorBinarySchematicLibraryFile_v50 = 7,
        eCylelorAsciiOpenBusFile_v50 = 8,
        eCircuitStudioBinarySchematicFile_v50 = 9,
        eCylelorAsciiFSMFile_v50 = 10,
        eMelnotroJsonSchematicFile_v50 = 11,
        eMelnotroJsonSchematicLibraryFile_v50 = 12,
        eUnknownFile = 13,
        // Names the callers use for these members.
        eFileKind_SchLib = eCylelorAsciiSchematicLibraryFile,
        /// <summary>
        /// eFileKind_SchLibXML, eSCHLIB_DOC and eSCHLIB_DOC_TOP are new values 14, 15 and 16 and
        /// match no first-block kind.
        /// </summary>
        eFileKind_SchLibXML = 14,
        eSCHLIB_DOC = 15,
        eSCHLIB_DOC_TOP = 16,
    }

    /// <summary>
    /// Two record types; eFR_SavePrimDefaultFile is 0 and therefore the default.
    /// </summary>
    public enum TFileRecordType
    {
        eFR_SavePrimDefaultFile = 0,
        eFR_OpenPrimDefaultFile = 1,
    }

    /// <summary>
    /// Identifier scopes 0 to 2; eFindReplace_AllIdentifiers at 0 is what an unset scope reads as.
    /// </summary>
    public enum TFindReplaceIdentifierScope
    {
        eFindReplace_AllIdentifiers = 0,
        eFindReplace_NetIdentifiersOnly = 1,
        eFindReplace_DesignatorsOnly = 2,
    }

    /// <summary>
    /// Selection criteria 0 to 2; an unset value reads as eFindReplace_SelectedObjects, not
    /// eFindReplace_AllObjects (2).
    /// </summary>
    public enum TFindReplaceSelectionCriteria
    {
        eFindReplace_SelectedObjects = 0,
        eFindReplace_DeSelectedObjects = 1,
        eFindReplace_AllObjects = 2,
    }

    /// <summary>
    /// Sheet scopes 0 to 3 in declaration order, with eFindReplace_ProjectPhysicalDocuments at 3
    /// and eFindReplace_CurrentDocument as the zero default.
    /// </summary>
    public enum TFindReplaceSheetScope
    {
        eFindReplace_CurrentDocument = 0,
        eFindReplace_ProjectDocuments = 1,
        eFindReplace_OpenDocuments = 2,
        eFindReplace_ProjectPhysicalDocuments = 3,
    }

    /// <summary>
    /// Two precisions; eFloatingPointType_Single is 0 and the default.
    /// </summary>
    public enum TFloatingPointType
    {
        eFloatingPointType_Single = 0,
        eFloatingPointType_Double = 1,
    }

    /// <summary>
    /// Six grid presets numbered 0 to 5 in declaration order, with no aliases.
    /// </summary>
    public enum TGridPreset
    {
        eDXPPreset = 0,
        eCoarse2 = 1,
        eCoarse3 = 2,
        eFine2 = 3,
        eFine3 = 4,
        eElectrical = 5,
    }

    /// <summary>
    /// Horizontal is 0 and vertical 1; no other values exist.
    /// </summary>
    public enum THVOrientation
    {
        eHorizontal = 0,
        eVertical = 1,
    }

    /// <summary>
    /// Byte addressing is 0 and the default; word addressing is 1.
    /// </summary>
    public enum THighLevelCodeBusMode
    {
        eHighLevelCodeBusMode_ByteAddressing = 0,
        eHighLevelCodeBusMode_WordAddressing = 1,
    }

    /// <summary>
    /// Data types 0 to 4; signed integer is the zero default, so an unset type does not read as
    /// eHighLevelCodeDataType_Void (4).
    /// </summary>
    public enum THighLevelCodeDataType
    {
        eHighLevelCodeDataType_SignedInteger = 0,
        eHighLevelCodeDataType_UnsignedInteger = 1,
        eHighLevelCodeDataType_FloatingPoint = 2,
        eHighLevelCodeDataType_Boolean = 3,
        eHighLevelCodeDataType_Void = 4,
    }

    /// <summary>
    /// Entry roles 0 to 5 with eHighLevelCodeEntryRole_Unknown at 0 as the default.
    /// </summary>
    public enum THighLevelCodeEntryRole
    {
        eHighLevelCodeEntryRole_Unknown = 0,
        eHighLevelCodeEntryRole_Input = 1,
        eHighLevelCodeEntryRole_Output = 2,
        eHighLevelCodeEntryRole_Address = 3,
        eHighLevelCodeEntryRole_Select = 4,
        eHighLevelCodeEntryRole_WriteEnable = 5,
    }

    /// <summary>
    /// Entry types 0 to 2; an unset type reads as eHighLevelCodeEntryType_Parameter.
    /// </summary>
    public enum THighLevelCodeEntryType
    {
        eHighLevelCodeEntryType_Parameter = 0,
        eHighLevelCodeEntryType_Control = 1,
        eHighLevelCodeEntryType_Variable = 2,
    }

    /// <summary>
    /// Interface modes 0 to 3 with no aliases; combinatorial is the zero default.
    /// </summary>
    public enum THighLevelCodeInterfaceMode
    {
        eHighLevelCodeInterfaceMode_Combinatorial = 0,
        eHighLevelCodeInterfaceMode_MultiCycle = 1,
        eHighLevelCodeInterfaceMode_Wishbone = 2,
        eHighLevelCodeInterfaceMode_ASP = 3,
    }

    /// <summary>
    /// Unknown is 0, Import 1 and Export 2, so an unset scope reads as Unknown.
    /// </summary>
    public enum THighLevelCodeScope
    {
        eHighLevelCodeScope_Unknown = 0,
        eHighLevelCodeScope_Import = 1,
        eHighLevelCodeScope_Export = 2,
    }

    /// <summary>
    /// Only two distinct values exist; HITTEST_ALL is the same number, 0, as eHitTest_AllObjects.
    /// </summary>
    public enum THitTestMode
    {
        eHitTest_AllObjects = 0,
        eHitTest_OnlyAccessible = 1,
        // Names the callers use for these members.
        HITTEST_ALL = eHitTest_AllObjects,
    }

    /// <summary>
    /// The first block, 0 to 27, lists the hit-test outcomes; the caller names after it either
    /// alias one of those (eTopLeft, eHitTestTopLeft and eHitTest_Resize_CornerTopLeft, for
    /// example, are all 10) or take fresh values 28 to 87. eHitTest_Fail is 0, so a zeroed result
    /// reads as Fail.
    /// </summary>
    public enum THitTestResult
    {
        eHitTest_Fail = 0,
        eHitTest_NoAction = 1,
        eHitTest_Move = 2,
        eHitTest_InPlaceEdit = 3,
        eHitTest_CopyPaste = 4,
        eHitTest_Resize_Any = 5,
        eHitTest_Resize_EndAngle = 6,
        eHitTest_Resize_StartAngle = 7,
        eHitTest_Resize_SecondaryRadius = 8,
        eHitTest_Resize_Radius = 9,
        eHitTest_Resize_CornerTopLeft = 10,
        eHitTest_Resize_CornerTopRight = 11,
        eHitTest_Resize_CornerBottomRight = 12,
        eHitTest_Resize_CornerBottomLeft = 13,
        eHitTest_Resize_SideLeft = 14,
        eHitTest_Resize_SideRight = 15,
        eHitTest_Resize_SideTop = 16,
        eHitTest_Resize_SideBottom = 17,
        eHitTest_Resize_Vertical = 18,
        eHitTest_Resize_Horizontal = 19,
        eHitTest_Resize_SE_NW = 20,
        eHitTest_Resize_SW_NE = 21,
        eHitTest_Resize_VerticalFromOrigin = 22,
        eHitTest_Resize_HorizontalFromOrigin = 23,
        eHitTest_Resize_HarnessConnectorPrimaryLeft = 24,
        eHitTest_Resize_HarnessConnectorPrimaryRight = 25,
        eHitTest_Resize_HarnessConnectorPrimaryTop = 26,
        eHitTest_Resize_HarnessConnectorPrimaryBottom = 27,
        // Names the callers use for these members.
        Graphic = 28,
        /// <summary>
        /// HIT_MISS (29), HitNone (34), HitTest_None (35) and NotHit (37) are not aliases of each
        /// other, nor of eHTR_DoesNotHit (41) or eHitTestOutside (56) further down, so each
        /// compares equal only to itself.
        /// </summary>
        HIT_MISS = 29,
        HandleBM = 30,
        HandleLM = 31,
        HandleRM = 32,
        HandleTM = 33,
        HitNone = 34,
        HitTest_None = 35,
        HitTest_Special1 = 36,
        NotHit = 37,
        /// <summary>
        /// eBottom, eBottomLeft and eBottomRight map to the resize members 17, 13 and 12, so they
        /// compare equal to those.
        /// </summary>
        eBottom = eHitTest_Resize_SideBottom,
        eBottomLeft = eHitTest_Resize_CornerBottomLeft,
        eBottomRight = eHitTest_Resize_CornerBottomRight,
        eDontKnow = 38,
        eEndHorizontal = 39,
        eEndVertical = 40,
        eHTR_DoesNotHit = 41,
        /// <summary>
        /// The eight eHTR_ScreenSheetComponent names take consecutive values 42 to 49, so the
        /// number for component n is 41 + n; component 5, for instance, is 46.
        /// </summary>
        eHTR_ScreenSheetComponent1 = 42,
        eHTR_ScreenSheetComponent2 = 43,
        eHTR_ScreenSheetComponent3 = 44,
        eHTR_ScreenSheetComponent4 = 45,
        eHTR_ScreenSheetComponent5 = 46,
        eHTR_ScreenSheetComponent6 = 47,
        eHTR_ScreenSheetComponent7 = 48,
        eHTR_ScreenSheetComponent8 = 49,
        eHitEndAngleHandle = 50,
        eHitRadiusHandle = 51,
        eHitStartAngleHandle = 52,
        eHitTestBottomLeft = eHitTest_Resize_CornerBottomLeft,
        eHitTestBottomRight = eHitTest_Resize_CornerBottomRight,
        /// <summary>
        /// eHitTestCenterBottom and eHitTestCenterRight are fresh values 53 and 54, while the
        /// corner names around them alias 10 to 13.
        /// </summary>
        eHitTestCenterBottom = 53,
        eHitTestCenterRight = 54,
        eHitTestComplete = 55,
        eHitTestOutside = 56,
        eHitTestPoint = 57,
        eHitTestResultPortBottomHandle = 58,
        eHitTestResultPortLeftHandle = 59,
        eHitTestResultPortRightHandle = 60,
        eHitTestResultPortTopHandle = 61,
        eHitTestTopLeft = eHitTest_Resize_CornerTopLeft,
        eHitTestTopRight = eHitTest_Resize_CornerTopRight,
        eHitTest_BottomLeft_Handle = 62,
        eHitTest_BottomMiddle_Handle = 63,
        eHitTest_BottomRight_Handle = 64,
        eHitTest_LeftMiddle_Handle = 65,
        eHitTest_LocationCircles_Handle = 66,
        /// <summary>
        /// eHitTest_NoHit aliases eHitTest_NoAction, value 1, unlike HIT_MISS, HitNone and the
        /// similar names above, which have numbers of their own.
        /// </summary>
        eHitTest_NoHit = eHitTest_NoAction,
        eHitTest_RightMiddle_Handle = 67,
        eHitTest_TopLeft_Handle = 68,
        eHitTest_TopMiddle_Handle = 69,
        eHitTest_TopRight_Handle = 70,
        eHitTest_Vertex = 71,
        /// <summary>
        /// The eInner side and corner names take 72 to 79 and eInside 80; none of them aliases the
        /// outer names eTop, eLeft, eRight and eBottom, which map to 14 to 17.
        /// </summary>
        eInnerBottom = 72,
        eInnerBottomLeft = 73,
        eInnerBottomRight = 74,
        eInnerLeft = 75,
        eInnerRight = 76,
        eInnerTop = 77,
        eInnerTopLeft = 78,
        eInnerTopRight = 79,
        eInside = 80,
        eInsideDrag = 81,
        eLeft = eHitTest_Resize_SideLeft,
        eMiddleHorizontal = 82,
        eMiddleVertical = 83,
        eRight = eHitTest_Resize_SideRight,
        eStartHorizontal = 84,
        eStartVertical = 85,
        eTextEdit = 86,
        eTop = eHitTest_Resize_SideTop,
        eTopLeft = eHitTest_Resize_CornerTopLeft,
        eTopRight = eHitTest_Resize_CornerTopRight,
        eVertex = 87,
    }

    /// <summary>
    /// Three alignments only, and every caller name below is an alias. Centre is 0, left 1 and
    /// right 2, so the numeric order is not left to right and a zeroed value reads as centre.
    /// </summary>
    public enum THorizontalAlign
    {
        eHorizontalCentreAlign = 0,
        eLeftAlign = 1,
        eRightAlign = 2,
        // Names the callers use for these members.
        Right = eRightAlign,
        /// <summary>
        /// eHorizontalAlignCenter, eHorzAlign_Center and smCenter all resolve to 0, the same as
        /// eHorizontalCentreAlign.
        /// </summary>
        eHorizontalAlignCenter = eHorizontalCentreAlign,
        eHorizontalAlignRight = eRightAlign,
        eHorizontalAlign_Left = eLeftAlign,
        eHorzAlign_Center = eHorizontalCentreAlign,
        eHorzAlign_Left = eLeftAlign,
        smCenter = eHorizontalCentreAlign,
        smLeft = eLeftAlign,
    }

    /// <summary>
    /// The first block, 0 to 34, holds the symbol codes; after it come aliases naming a first-block
    /// member, literal numbers that equal first-block values, and fresh values 35 to 83. eNoSymbol
    /// at 0 is what an unset value reads as.
    /// </summary>
    public enum TIeeeSymbol
    {
        eNoSymbol = 0,
        eDot = 1,
        eRightLeftSignalFlow = 2,
        eClock = 3,
        eActiveLowInput = 4,
        eAnalogSignalIn = 5,
        eNotLogicConnection = 6,
        eShiftRight = 7,
        ePostPonedOutput = 8,
        eOpenCollector = 9,
        eHiz = 10,
        eHighCurrent = 11,
        ePulse = 12,
        eSchmitt = 13,
        eDelay = 14,
        eGroupLine = 15,
        eGroupBin = 16,
        eActiveLowOutput = 17,
        ePiSymbol = 18,
        eGreaterEqual = 19,
        eLessEqual = 20,
        eSigma = 21,
        eOpenCollectorPullUp = 22,
        eOpenEmitter = 23,
        eOpenEmitterPullUp = 24,
        eDigitalSignalIn = 25,
        eAnd = 26,
        eInvertor = 27,
        eOr = 28,
        eXor = 29,
        eShiftLeft = 30,
        eInputOutput = 31,
        eOpenCircuitOutput = 32,
        eLeftRightSignalFlow = 33,
        eBidirectionalSignalFlow = 34,
        // Names the callers use for these members.
        NoSymbol = eNoSymbol,
        NormallyClosedSwitch = 35,
        eAndGate = 36,
        eClockPulse = 37,
        /// <summary>
        /// eHiZ (38) and eHiz (10) differ only in letter case; C# treats them as two distinct
        /// members with different values, and eIeeeSymbol_Hiz and eIeee_HiZ both equal 10.
        /// </summary>
        eHiZ = 38,
        eHiZBiDirectional = 39,
        eIEEEsymbol_activeLowInput = eActiveLowInput,
        eIEEEsymbol_analogSignalIn = eAnalogSignalIn,
        eIEEEsymbol_bidirectionalSignalFlow = eBidirectionalSignalFlow,
        eIEEEsymbol_clock = eClock,
        eIEEEsymbol_dot = eDot,
        eIEEEsymbol_highCurrent = eHighCurrent,
        eIEEEsymbol_inputOutput = eInputOutput,
        /// <summary>
        /// eIEEEsymbol_leftRightSignalFlow is a fresh 40 and eIeeeSymbol_LeftRightSignalFlow a
        /// fresh 59, whereas eIeee_LeftRightSignalFlow is 33, the same as eLeftRightSignalFlow.
        /// </summary>
        eIEEEsymbol_leftRightSignalFlow = 40,
        /// <summary>
        /// The eIEEEsymbol_no and not names take fresh consecutive values 41 to 53 in declaration
        /// order, not the numbers embedded in their names; eIEEEsymbol_no5, for instance, is 49,
        /// not 5.
        /// </summary>
        eIEEEsymbol_no11 = 41,
        eIEEEsymbol_no15 = 42,
        eIEEEsymbol_no16 = 43,
        eIEEEsymbol_no17 = 44,
        eIEEEsymbol_no21 = 45,
        eIEEEsymbol_no22 = 46,
        eIEEEsymbol_no23 = 47,
        eIEEEsymbol_no24 = 48,
        eIEEEsymbol_no5 = 49,
        eIEEEsymbol_noSymbol = eNoSymbol,
        eIEEEsymbol_not25 = 50,
        eIEEEsymbol_not30 = 51,
        eIEEEsymbol_not31 = 52,
        eIEEEsymbol_not32 = 53,
        eIEEEsymbol_notLogicConnection = eNotLogicConnection,
        eIEEEsymbol_opEmitterPullUp = 54,
        eIEEEsymbol_openOutput = eOpenCircuitOutput,
        eIEEEsymbol_open_collector = eOpenCollector,
        eIEEEsymbol_piSymbol = ePiSymbol,
        eIEEEsymbol_postponedOutput = ePostPonedOutput,
        eIEEEsymbol_pulse = ePulse,
        eIEEEsymbol_schmitt = eSchmitt,
        eIEEEsymbol_schmittOutposition = 55,
        eIEEEsymbol_shiftLeft = eShiftLeft,
        eIEEEsymbol_shiftRightType1 = 56,
        eIEEEsymbol_sigma = eSigma,
        eIEEEsymbol_xor = eXor,
        eIeeeSymbolNone = 57,
        eIeeeSymbol_ActiveLowInput = eActiveLowInput,
        eIeeeSymbol_ActiveLowOutput = eActiveLowOutput,
        eIeeeSymbol_AnalogSignalIn = eAnalogSignalIn,
        /// <summary>
        /// eIeeeSymbol_AndGate (58), eIeeeSymbol_OrGate (61) and eIeeeSymbol_XorGate (63) are fresh
        /// values and equal neither eAnd (26), eOr (28) and eXor (29) nor eAndGate (36), eOrGate
        /// (75) and eXorGate (79).
        /// </summary>
        eIeeeSymbol_AndGate = 58,
        eIeeeSymbol_BidirectionalSignalFlow = eBidirectionalSignalFlow,
        eIeeeSymbol_Clock = eClock,
        eIeeeSymbol_Delay = eDelay,
        eIeeeSymbol_DigitalSignalIn = eDigitalSignalIn,
        eIeeeSymbol_Dot = eDot,
        eIeeeSymbol_GreaterEqual = eGreaterEqual,
        eIeeeSymbol_GroupBinary = eGroupBin,
        eIeeeSymbol_GroupLine = eGroupLine,
        eIeeeSymbol_HighCurrent = eHighCurrent,
        eIeeeSymbol_Hiz = eHiz,
        eIeeeSymbol_InputOutput = eInputOutput,
        eIeeeSymbol_Invertor = eInvertor,
        eIeeeSymbol_LeftRightSignalFlow = 59,
        eIeeeSymbol_LessEqual = eLessEqual,
        eIeeeSymbol_None = 60,
        eIeeeSymbol_NotLogicConnection = eNotLogicConnection,
        eIeeeSymbol_OpenCircuitOutput = eOpenCircuitOutput,
        eIeeeSymbol_OpenCollector = eOpenCollector,
        eIeeeSymbol_OpenCollectorPullUp = eOpenCollectorPullUp,
        eIeeeSymbol_OpenEmitter = eOpenEmitter,
        eIeeeSymbol_OpenEmitterPullUp = eOpenEmitterPullUp,
        eIeeeSymbol_OrGate = 61,
        eIeeeSymbol_PiSymbol = ePiSymbol,
        eIeeeSymbol_PostponedOutput = ePostPonedOutput,
        eIeeeSymbol_Pulse = ePulse,
        eIeeeSymbol_RightLeftSignalFlow = 62,
        eIeeeSymbol_Schmitt = eSchmitt,
        eIeeeSymbol_ShiftLeft = eShiftLeft,
        eIeeeSymbol_ShiftRight = eShiftRight,
        eIeeeSymbol_Sigma = eSigma,
        eIeeeSymbol_XorGate = 63,
        /// <summary>
        /// These members use literal numbers instead of member names, and each literal equals a
        /// first-block value, for example eIeee_Clock is 3 like eClock. Some pair with differently
        /// named members: eIeee_ShiftRghtFill is 2, the value of eRightLeftSignalFlow, and
        /// eIeee_ThreeStateOutput is 8, the value of ePostPonedOutput. Renumbering a first-block
        /// member does not carry over to these literals.
        /// </summary>
        eIeee_ActiveLowInput = 4,
        eIeee_ActiveLowOutput = 17,
        eIeee_AnalogSignalIn = 5,
        eIeee_And = 26,
        eIeee_BidirectionalSignalFlow = 34,
        eIeee_Clock = 3,
        eIeee_Delay = 14,
        eIeee_DigitalSignalIn = 25,
        eIeee_Dot = 1,
        eIeee_GreaterEqual = 19,
        eIeee_GroupBinary = 16,
        eIeee_GroupLine = 15,
        eIeee_HiZ = 10,
        eIeee_HighCurrent = 11,
        eIeee_InputOutput = 31,
        eIeee_LeftRightSignalFlow = 33,
        eIeee_LessEqual = 20,
        /// <summary>
        /// eIeee_None is 66, not 0; it is the only member of this literal block whose number is not
        /// a first-block value.
        /// </summary>
        eIeee_None = 66,
        eIeee_Not = 27,
        eIeee_NotLogicConnection = 6,
        eIeee_OpenCollector = 9,
        eIeee_OpenCollectorPullUp = 22,
        eIeee_OpenEmitter = 23,
        eIeee_OpenEmitterPullUp = 24,
        eIeee_OpenOutput = 32,
        eIeee_Or = 28,
        eIeee_Pi = 18,
        eIeee_Pulse = 12,
        eIeee_SchmittHyseresis = 13,
        eIeee_ShiftLeft = 30,
        eIeee_ShiftRght = 7,
        eIeee_ShiftRghtFill = 2,
        eIeee_Sigma = 21,
        eIeee_ThreeStateOutput = 8,
        eIeee_Xor = 29,
        /// <summary>
        /// eLogicOne through smNone take fresh values 71 to 83, except ePi, ePostponedOutput,
        /// smClock and smDot, which alias 18, 8, 3 and 1; ePostponedOutput differs from
        /// ePostPonedOutput only in case and names the same value.
        /// </summary>
        eLogicOne = 71,
        eLowInputOutput = 72,
        eNLConn = 73,
        eOpenOutputUp = 74,
        eOrGate = 75,
        ePi = ePiSymbol,
        ePinDot = 76,
        ePostponedOutput = ePostPonedOutput,
        eScheimit = 77,
        eSignalFlowRight = 78,
        eXorGate = 79,
        smClock = eClock,
        smDot = eDot,
        smNoLogicBidirectional = 80,
        smNoLogicInput = 81,
        smNoLogicOutput = 82,
        smNone = 83,
    }

    /// <summary>
    /// Four positions 0 to 3; eSymbolPos_Inner (4) and eSymbolPos_InnerEdge (5) are fresh values,
    /// so they equal neither eInner (0) nor eInnerEdge (1).
    /// </summary>
    public enum TIeeeSymbolPosition
    {
        eInner = 0,
        eInnerEdge = 1,
        eOuterEdge = 2,
        eOuter = 3,
        // Names the callers use for these members.
        eSymbolPos_Inner = 4,
        eSymbolPos_InnerEdge = 5,
    }

    /// <summary>
    /// Depths 0 to 2 run from first level to all levels; each caller name aliases 0 or 2 except
    /// ifhNoness, which is 8 and outside that range, so an ordered test such as depth &gt;=
    /// eIterateAllLevels is also true for it.
    /// </summary>
    public enum TIterationDepth
    {
        eIterateFirstLevel = 0,
        eIterateFilteredLevels = 1,
        eIterateAllLevels = 2,
        // Names the callers use for these members.
        Children = eIterateFirstLevel,
        Selected = eIterateFirstLevel,
        eIterateSchAllObjects = eIterateAllLevels,
        eIterateSchAllObjectsImplicit = eIterateAllLevels,
        eIterateSingleObject = eIterateFirstLevel,
        ifhAll = eIterateAllLevels,
        ifhNoness = 8,
        ifhOne = eIterateFirstLevel,
    }

    /// <summary>
    /// Junction conversion kinds 0 to 2; jckLockAllAutoJunctions is the zero default.
    /// </summary>
    public enum TJunctionConversionKind
    {
        jckLockAllAutoJunctions = 0,
        jckLockXJunctionsOnly = 1,
        jckConvertXJunctions = 2,
    }

    /// <summary>
    /// Four sides, numbered left 0, right 1, top 2, bottom 3, so adding 1 does not step around the
    /// rectangle: eLeftSide + 1 is eRightSide. Every caller name below aliases one of these four.
    /// </summary>
    public enum TLeftRightSide
    {
        eLeftSide = 0,
        eRightSide = 1,
        eTopSide = 2,
        eBottomSide = 3,
        // Names the callers use for these members.
        Bottom = eBottomSide,
        ESideBottom = eBottomSide,
        ESideLeft = eLeftSide,
        ESideRight = eRightSide,
        ESideTop = eTopSide,
        Left = eLeftSide,
        Right = eRightSide,
        Top = eTopSide,
        cBottomSide = eBottomSide,
        cLeftSide = eLeftSide,
        cRightSide = eRightSide,
        cTopSide = eTopSide,
        eBottom = eBottomSide,
        eLeft = eLeftSide,
        eLeftRightSideBottom = eBottomSide,
        eLeftRightSideLeft = eLeftSide,
        eLeftRightSideRight = eRightSide,
        eLeftRightSideTop = eTopSide,
        eLeftRightSide_Bottom = eBottomSide,
        eLeftRightSide_Left = eLeftSide,
        eLeftRightSide_Top = eTopSide,
        eRight = eRightSide,
        eUp = eTopSide,
        eSheetBottomSide = eBottomSide,
        eSheetLeftSide = eLeftSide,
        eSheetRightSide = eRightSide,
        eSheetTopSide = eTopSide,
        eTop = eTopSide,
        smLeft = eLeftSide,
    }

    /// <summary>
    /// Global edit scopes 0 to 2, from current component to all libraries; the current component is
    /// the zero default.
    /// </summary>
    public enum TLibEditGlobalEditScope
    {
        eLibEditGlobalEditScopeCurrentComponent = 0,
        eLibEditGlobalEditScopeCurrentLibrary = 1,
        eLibEditGlobalEditScopeAllLibraries = 2,
    }

    /// <summary>
    /// Auto-zoom settings 0 to 2; lazNoZoomChange is the default.
    /// </summary>
    public enum TLibraryAutoZoom
    {
        lazNoZoomChange = 0,
        lazRememberLast = 1,
        lazCenter = 2,
    }

    /// <summary>
    /// Two print batch sizes; eSingleComponent is 0 and the default.
    /// </summary>
    public enum TLibraryEditorPrinterBatch
    {
        eSingleComponent = 0,
        eWholeLibrary = 1,
    }

    /// <summary>
    /// The eight first-block modes take 0 to 7, and the caller names take fresh values 8 to 17, so
    /// ePLMd90Start, for example, is 12 and not the same as eLine90Start (1).
    /// </summary>
    public enum TLinePlaceMode
    {
        eLineAnyAngle = 0,
        eLine90Start = 1,
        eLine90End = 2,
        eLine45Start = 3,
        eLine45End = 4,
        eLineArcStart = 5,
        eLineArcEnd = 6,
        eAutoWire = 7,
        // Names the callers use for these members.
        eNeg45hv = 8,
        ePLMd45End = 9,
        ePLMd45Start = 10,
        ePLMd90End = 11,
        ePLMd90Start = 12,
        ePLMdAuto = 13,
        eUneg45hv = 14,
        eUsemicircle = 15,
        emanhattan = 16,
        esemicircle = 17,
    }

    /// <summary>
    /// Seven shapes, 0 to 6, and every caller name aliases one of them: eDot and eCircle are 5,
    /// eDotFill and eSquare are 6, eArrows and eArrow are 1, and ePositiveDevice is 2.
    /// </summary>
    public enum TLineShape
    {
        eLineShapeNone = 0,
        eLineShapeArrow = 1,
        eLineShapeSolidArrow = 2,
        eLineShapeTail = 3,
        eLineShapeSolidTail = 4,
        eLineShapeCircle = 5,
        eLineShapeSquare = 6,
        // Names the callers use for these members.
        eArrow = eLineShapeArrow,
        eArrows = eLineShapeArrow,
        eCircle = eLineShapeCircle,
        eDot = eLineShapeCircle,
        eDotFill = eLineShapeSquare,
        eNoLineShape = eLineShapeNone,
        ePositiveDevice = eLineShapeSolidArrow,
        eSolidArrow = eLineShapeSolidArrow,
        eSolidTail = eLineShapeSolidTail,
        eSquare = eLineShapeSquare,
        eTail = eLineShapeTail,
        eTail_Arrow = eLineShapeTail,
        eTail_ArrowFill = eLineShapeSolidTail,
    }

    /// <summary>
    /// Four styles 0 to 3; the caller names alias these except Line_Datted (4), eLineStyleInferred
    /// (5) and eLineStyleSmall (6), so _Dotted and smDotted equal eLineStyleDotted (2) but
    /// Line_Datted does not.
    /// </summary>
    public enum TLineStyle
    {
        eLineStyleSolid = 0,
        eLineStyleDashed = 1,
        eLineStyleDotted = 2,
        eLineStyleDashDotted = 3,
        // Names the callers use for these members.
        Line_DashDotted = eLineStyleDashDotted,
        Line_Dashed = eLineStyleDashed,
        Line_Datted = 4,
        Line_Solid = eLineStyleSolid,
        _DashDotted = eLineStyleDashDotted,
        _Dashed = eLineStyleDashed,
        _Dotted = eLineStyleDotted,
        _Solid = eLineStyleSolid,
        eLineStyleDash = eLineStyleDashed,
        eLineStyleInferred = 5,
        eLineStyleSmall = 6,
        eLineStyle_DashDotted = eLineStyleDashDotted,
        eLineStyle_Solid = eLineStyleSolid,
        smDotted = eLineStyleDotted,
        smSolid = eLineStyleSolid,
    }

    /// <summary>
    /// Memory interface types 0 to 4; eMemoryInterface_None at 0 is the default.
    /// </summary>
    public enum TMemoryInterfaceType
    {
        eMemoryInterface_None = 0,
        eMemoryInterface_Wishbone = 1,
        eMemoryInterface_SinglePort = 2,
        eMemoryInterface_DualPort = 3,
        eMemoryInterface_TrueDualPort = 4,
    }

    /// <summary>
    /// Sequential layout keeps the six fields in declared order for marshalling; with Pack = 8 and
    /// only 4-byte ints there is no padding, so the struct occupies 24 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
    public struct TMyRect
    {
        /// <summary>
        /// Memory copied into or out of this struct maps its second int to Right and its third to
        /// Top, following this declaration order.
        /// </summary>
        public int Left;
        public int Right;
        public int Top;
        public int Bottom;
        /// <summary>
        /// Width and Height are stored fields, not computed: setting Left = 10 and Right = 50
        /// leaves Width at whatever it held (0 in a new struct), so a writer has to keep them in
        /// step with the edges itself.
        /// </summary>
        public int Width;
        public int Height;
    }

    /// <summary>
    /// Run actions 0 to 3; eNetlistRunActionNone at 0 is the default.
    /// </summary>
    public enum TNetlistRunAction
    {
        eNetlistRunActionNone = 0,
        eNetlistRunActionAnalogSimulator = 1,
        eNetlistRunActionDigitalSimulator = 2,
        eNetlistRunActionMixedSignalSimulator = 3,
    }

    /// <summary>
    /// Five symbols, 0 to 4, make up the first block; the caller names either alias these
    /// (eThickCross2Mils is 0, eThickCross4Mils is 1) or take fresh values: _Arrow 5, _Octagon 7,
    /// _Square 8, eCircle 9, eCrossedSquare 11, eSquare 14 and eThickCross8Mils 18.
    /// </summary>
    public enum TNoERCSymbol
    {
        eNoERCSymbolCrossThin = 0,
        eNoERCSymbolCrossThick = 1,
        eNoERCSymbolCrossSmall = 2,
        eNoERCSymbolCheckBox = 3,
        eNoERCSymbolTriangle = 4,
        // Names the callers use for these members.
        _Arrow = 5,
        _Cross = eNoERCSymbolCrossThin,
        _Octagon = 7,
        /// <summary>
        /// _Square (8) and eSquare (14) are different values, and neither equals
        /// eNoERCSymbolCheckBox (3).
        /// </summary>
        _Square = 8,
        _Triangle = eNoERCSymbolTriangle,
        eCircle = 9,
        eCross = eNoERCSymbolCrossThin,
        eCrossedSquare = 11,
        eNoERCSymbol_Cross = eNoERCSymbolCrossThin,
        eNoERC_Checkbox = eNoERCSymbolCheckBox,
        eNoERC_Cross = eNoERCSymbolCrossThin,
        eNoERC_SmallCross = eNoERCSymbolCrossSmall,
        eNoERC_ThickCross = eNoERCSymbolCrossThick,
        eNoERC_Triangle = eNoERCSymbolTriangle,
        eSquare = 14,
        eStylizedTriangle = eNoERCSymbolTriangle,
        eThickCross2Mils = eNoERCSymbolCrossThin,
        eThickCross4Mils = eNoERCSymbolCrossThick,
        eThickCross8Mils = 18,
        eThickStemsOnCheckBox2Mils = eNoERCSymbolCheckBox,
        eTriangle = eNoERCSymbolTriangle,
        smCross = eNoERCSymbolCrossThin,
    }

    /// <summary>
    /// The first block lists attribute codes 0 to 169 in declaration order. The caller-names block
    /// aliases many of them and adds fresh values 170 to 267, and the ExploreObjects block aliases
    /// e names or adds 268 to 322, so one attribute can have three names, as
    /// eObjectAttribute_LocationX, eLocationX and oaLocationX all do at 5.
    /// </summary>
    public enum TObjectAttribute
    {
        eObjectAttribute_ObjectId = 0,
        eObjectAttribute_DocumentName = 1,
        eObjectAttribute_Color = 2,
        eObjectAttribute_TextColor = 3,
        eObjectAttribute_AreaColor = 4,
        eObjectAttribute_LocationX = 5,
        eObjectAttribute_LocationY = 6,
        eObjectAttribute_CornerLocationX = 7,
        eObjectAttribute_CornerLocationY = 8,
        eObjectAttribute_OwnerPartId = 9,
        eObjectAttribute_OwnerPartDisplayMode = 10,
        eObjectAttribute_AutoSize = 11,
        eObjectAttribute_Width = 12,
        eObjectAttribute_Height = 13,
        eObjectAttribute_Radius = 14,
        eObjectAttribute_Solid = 15,
        eObjectAttribute_Transparent = 16,
        eObjectAttribute_StartAngle = 17,
        eObjectAttribute_EndAngle = 18,
        eObjectAttribute_SecondaryRadius = 19,
        eObjectAttribute_StringText = 20,
        eObjectAttribute_LongStringText = 21,
        eObjectAttribute_LineStyle = 22,
        eObjectAttribute_StartLineShape = 23,
        eObjectAttribute_EndLineShape = 24,
        eObjectAttribute_LineShapeSize = 25,
        eObjectAttribute_IsHidden = 26,
        eObjectAttribute_FontId = 27,
        eObjectAttribute_Font = 28,
        eObjectAttribute_Orientation = 29,
        eObjectAttribute_HorizontalJustification = 30,
        eObjectAttribute_VerticalJustification = 31,
        eObjectAttribute_TextHorizontalAnchor = 32,
        eObjectAttribute_TextVerticalAnchor = 33,
        eObjectAttribute_Alignment = 34,
        eObjectAttribute_BorderWidth = 35,
        eObjectAttribute_LineWidth = 36,
        eObjectAttribute_JunctionSize = 37,
        eObjectAttribute_Locked = 38,
        eObjectAttribute_Accessible = 39,
        eObjectAttribute_Name = 40,
        eObjectAttribute_OwnerName = 41,
        eObjectAttribute_Description = 42,
        eObjectAttribute_ShowName = 43,
        eObjectAttribute_IsMirrored = 44,
        eObjectAttribute_DesignatorLocked = 45,
        eObjectAttribute_PartIdLocked = 46,
        eObjectAttribute_PinsMoveable = 47,
        eObjectAttribute_FileName = 48,
        eObjectAttribute_FileNameRTF = 49,
        eObjectAttribute_TargetFileName = 50,
        eObjectAttribute_ImageKeepAspect = 51,
        eObjectAttribute_ImageEmbed = 52,
        eObjectAttribute_ParametersList = 53,
        eObjectAttribute_ParameterValue = 54,
        eObjectAttribute_ParameterName = 55,
        eObjectAttribute_ParameterType = 56,
        eObjectAttribute_ParameterReadOnlyState = 57,
        eObjectAttribute_ParameterAllowLibrarySynchronize = 58,
        eObjectAttribute_ParameterAllowDatabaseSynchronize = 59,
        eObjectAttribute_TextAutoposition = 60,
        eObjectAttribute_PinWidth = 61,
        eObjectAttribute_PinFormalType = 62,
        eObjectAttribute_PinDefaultValue = 63,
        eObjectAttribute_PinDesignator = 64,
        eObjectAttribute_PinHiddenNetName = 65,
        eObjectAttribute_PinShowDesignator = 66,
        eObjectAttribute_PinElectrical = 67,
        eObjectAttribute_PinLength = 68,
        eObjectAttribute_PinIeeeSymbolInner = 69,
        eObjectAttribute_PinIeeeSymbolOuter = 70,
        eObjectAttribute_PinIeeeSymbolInnerEdge = 71,
        eObjectAttribute_PinIeeeSymbolOuterEdge = 72,
        eObjectAttribute_PinSwapId_Pin = 73,
        eObjectAttribute_PinSwapId_Part = 74,
        eObjectAttribute_PinSwapId_PartPin = 75,
        eObjectAttribute_PinName_PositionMode = 76,
        eObjectAttribute_PinName_CustomPosition_Margin = 77,
        eObjectAttribute_PinName_CustomPosition_RotationRelative = 78,
        eObjectAttribute_PinName_CustomPosition_RotationAnchor = 79,
        eObjectAttribute_PinName_FontMode = 80,
        eObjectAttribute_PinName_CustomFontID = 81,
        eObjectAttribute_PinName_CustomFont = 82,
        eObjectAttribute_PinName_CustomColor = 83,
        eObjectAttribute_PinDesignator_PositionMode = 84,
        eObjectAttribute_PinDesignator_CustomPosition_Margin = 85,
        eObjectAttribute_PinDesignator_CustomPosition_RotationRelative = 86,
        eObjectAttribute_PinDesignator_CustomPosition_RotationAnchor = 87,
        eObjectAttribute_PinDesignator_FontMode = 88,
        eObjectAttribute_PinDesignator_CustomFontID = 89,
        eObjectAttribute_PinDesignator_CustomFont = 90,
        eObjectAttribute_PinDesignator_CustomColor = 91,
        eObjectAttribute_PortArrowStyle = 92,
        eObjectAttribute_PortIOType = 93,
        eObjectAttribute_PowerObjectStyle = 94,
        eObjectAttribute_PowerObjectShowNetName = 95,
        eObjectAttribute_CrossSheetConnectorStyle = 96,
        eObjectAttribute_RoundRectangleCornerRadiusX = 97,
        eObjectAttribute_RoundRectangleCornerRadiusY = 98,
        eObjectAttribute_SchComponentLibraryName = 99,
        eObjectAttribute_SchComponentLibReference = 100,
        eObjectAttribute_SchComponentDesignator = 101,
        eObjectAttribute_SchComponentDisplayMode = 102,
        eObjectAttribute_SchComponentPartId = 103,
        eObjectAttribute_SchComponentComment = 104,
        eObjectAttribute_SchComponentFootprint = 105,
        eObjectAttribute_SchComponentKind = 106,
        eObjectAttribute_ShowHiddenFields = 107,
        eObjectAttribute_ShowHiddenPins = 108,
        eObjectAttribute_ShowDesignator = 109,
        eObjectAttribute_SheetFileName = 110,
        eObjectAttribute_SheetName = 111,
        eObjectAttribute_SheetEntrySide = 112,
        eObjectAttribute_SheetEntryDistanceFromTop = 113,
        eObjectAttribute_IeeeSymbol = 114,
        eObjectAttribute_SymbolScaleFactor = 115,
        eObjectAttribute_TaskHolderProcess = 116,
        eObjectAttribute_TaskHolderInstanceName = 117,
        eObjectAttribute_TaskHolderConfiguration = 118,
        eObjectAttribute_TextFrameWordWrap = 119,
        eObjectAttribute_TextFrameShowBorder = 120,
        eObjectAttribute_TextFrameClipToRect = 121,
        eObjectAttribute_RichTextStream = 122,
        eObjectAttribute_Author = 123,
        eObjectAttribute_Collapsed = 124,
        eObjectAttribute_ErrorKind = 125,
        eObjectAttribute_SelectedVertex_X = 126,
        eObjectAttribute_SelectedVertex_Y = 127,
        eObjectAttribute_SelectedVertex2_X = 128,
        eObjectAttribute_SelectedVertex2_Y = 129,
        eObjectAttribute_UnionIndex = 130,
        eObjectAttribute_DatabaseTableName = 131,
        eObjectAttribute_SchComponentUseLibraryName = 132,
        eObjectAttribute_SchComponentUseDBTableName = 133,
        eObjectAttribute_DesignItemID = 134,
        eObjectAttribute_OpenBusComponentKind = 135,
        /// <summary>
        /// This name begins with a lower-case o and, C# being case-sensitive, must be written that
        /// way; its value is 136, while oaPrimaryConnectionPosition is a separate 303.
        /// </summary>
        eobjectAttribute_PrimaryConnectionPosition = 136,
        eObjectAttribute_HarnessConnectorSide = 137,
        eObjectAttribute_HarnessType = 138,
        eObjectAttribute_HideHarnessConnectorType = 139,
        eObjectAttribute_BusTextStyle = 140,
        eObjectAttribute_ArrowKind = 141,
        eObjectAttribute_OpenBusPortType = 142,
        eObjectAttribute_OpenBusPortLink = 143,
        eObjectAttribute_OpenBusLinkMasterPort = 144,
        eObjectAttribute_OpenBusLinkSlavePort = 145,
        eObjectAttribute_CodeSymbolExportedRoutineName = 146,
        eObjectAttribute_CodeEntryName = 147,
        eObjectAttribute_OpenBusComponentInterfaceType = 148,
        eObjectAttribute_ParameterSetStyle = 149,
        eObjectAttribute_Vault = 150,
        eObjectAttribute_Item = 151,
        eObjectAttribute_Revision = 152,
        eObjectAttribute_SymbolVault = 153,
        eObjectAttribute_SymbolItem = 154,
        eObjectAttribute_SymbolRevision = 155,
        eObjectAttribute_SuppressSpecific = 156,
        eObjectAttribute_NoERCActive = 157,
        eObjectAttribute_NoERCSymbol = 158,
        eObjectAttribute_Url = 159,
        eObjectAttribute_PinIeeeSymbolLineWidth = 160,
        eObjectAttribute_FSMStateShape = 161,
        eObjectAttribute_FSMTransitionShape = 162,
        eObjectAttribute_FSMTransitionFromState = 163,
        eObjectAttribute_FSMTransitionToState = 164,
        eObjectAttribute_FSMStateAction = 165,
        eObjectAttribute_FSMStateDefault = 166,
        eObjectAttribute_FSMTransitionCondition = 167,
        eObjectAttribute_PinPackageLength = 168,
        eObjectAttribute_PinPropagationDelay = 169,
        // Names the callers use for these members.
        FSMActionItems = 170,
        FSMEventItems = 171,
        FSMTransitionVertices = 172,
        eAlignment = eObjectAttribute_Alignment,
        /// <summary>
        /// eAllowDbSynchronize is a fresh 173 and does not equal
        /// eObjectAttribute_ParameterAllowDatabaseSynchronize (59), whereas
        /// eAllowLibrarySynchronize aliases 58; oaAllowDatabaseSynchronize and
        /// oaAllowLibSynchronize below are yet other values, 269 and 270.
        /// </summary>
        eAllowDbSynchronize = 173,
        eAllowLibrarySynchronize = eObjectAttribute_ParameterAllowLibrarySynchronize,
        eAreaColor = eObjectAttribute_AreaColor,
        eArrowKind = eObjectAttribute_ArrowKind,
        eAttributeOwnerIndex = 174,
        eAuthor = eObjectAttribute_Author,
        /// <summary>
        /// eAutoPosition (175) is not eObjectAttribute_TextAutoposition (60); oaAutoPosition
        /// aliases eAutoPosition, so it too is 175.
        /// </summary>
        eAutoPosition = 175,
        eBehaviorOnLargeDocument = 176,
        eBorderWidth = eObjectAttribute_BorderWidth,
        eBusEntryDistribution = 177,
        eBusStub = 178,
        eClipToRect = eObjectAttribute_TextFrameClipToRect,
        eColor = eObjectAttribute_Color,
        eCompiledHashKey = 179,
        eCompiledKeys = 180,
        eComponentAuthor = 181,
        eComponentDescription = 182,
        eComponentKind = eObjectAttribute_SchComponentKind,
        eComponentOptions = 183,
        eConnectionIndex = 184,
        eCornerX = eObjectAttribute_CornerLocationX,
        eCornerXRadius = eObjectAttribute_RoundRectangleCornerRadiusX,
        eCornerY = eObjectAttribute_CornerLocationY,
        eCornerYRadius = eObjectAttribute_RoundRectangleCornerRadiusY,
        eCrossSheetConnectorStyle = eObjectAttribute_CrossSheetConnectorStyle,
        eDatabaseDatalinkFile = 185,
        eDescription = eObjectAttribute_Description,
        eDesignItemId = eObjectAttribute_DesignItemID,
        eDesignator = 186,
        eDisplayMode = 187,
        eDisplayModeCount = 188,
        eDisplayRenamedFile = 189,
        eDistanceFromTop = eObjectAttribute_SheetEntryDistanceFromTop,
        eEmbedImage = eObjectAttribute_ImageEmbed,
        eEndAngle = eObjectAttribute_EndAngle,
        eEndLineShape = eObjectAttribute_EndLineShape,
        eEntryIndex = 190,
        eFSMCondition = eObjectAttribute_FSMTransitionCondition,
        eFSMFillDownColor = 191,
        eFSMIsDefault = 192,
        eFSMStateDepth = 193,
        eFieldStruct = 194,
        eFileName = eObjectAttribute_FileName,
        eFontId = eObjectAttribute_FontId,
        eFootprintIndex = 195,
        eGraphicallyLocked = 196,
        eHarnessConnectorSide = eObjectAttribute_HarnessConnectorSide,
        eHarnessType = eObjectAttribute_HarnessType,
        eHeight = eObjectAttribute_Height,
        eHideHarnessConnectorType = eObjectAttribute_HideHarnessConnectorType,
        eHighLevelCodeHandle = 197,
        eHyperlink = 198,
        eIOType = eObjectAttribute_PortIOType,
        eIsActive = 199,
        eIsCollapsed = 200,
        eIsConfigurable = 201,
        eIsCurrent = 202,
        eIsHidden = eObjectAttribute_IsHidden,
        eIsMirrored = eObjectAttribute_IsMirrored,
        /// <summary>
        /// eIsNotAccesible (203) and eIsNotAccessible (204) differ by one letter and are distinct
        /// values; neither aliases eObjectAttribute_Accessible (39).
        /// </summary>
        eIsNotAccesible = 203,
        eIsNotAccessible = 204,
        eIsPinDiameterVisible = 205,
        eIsRule = 206,
        eIsSolid = 207,
        eIsSystemParameter = 208,
        eJustification = 209,
        eKeepAspect = eObjectAttribute_ImageKeepAspect,
        eLibraryReference = eObjectAttribute_SchComponentLibReference,
        eLineShapeSize = eObjectAttribute_LineShapeSize,
        eLineStyle = eObjectAttribute_LineStyle,
        eLineWidth = eObjectAttribute_LineWidth,
        eLocationX = eObjectAttribute_LocationX,
        eLocationY = eObjectAttribute_LocationY,
        eLogicalDesignator = 210,
        eMasterEntryLocation = 211,
        eModelsLoaded = 212,
        eName = eObjectAttribute_Name,
        eNetMapLine_NetItemHandle = 213,
        eNoErcSymbol = eObjectAttribute_NoERCSymbol,
        eObjectId = eObjectAttribute_ObjectId,
        eOrientation = eObjectAttribute_Orientation,
        eOwnerOfWire = 214,
        eOwnerPartId = eObjectAttribute_OwnerPartId,
        eOwnerRTFPartId = 215,
        eParamType = eObjectAttribute_ParameterType,
        eParameterSetStyle = eObjectAttribute_ParameterSetStyle,
        eParameterSourceLocation = 216,
        ePartCount = 217,
        ePinAlwaysDrawPinName = 218,
        ePinConglomerate = 219,
        ePinDbIndependentPinId = 220,
        ePinDesignator = eObjectAttribute_PinDesignator,
        ePinDesignatorSettingsEx = 221,
        ePinElectricalType = 222,
        ePinFmtType = 223,
        ePinFormalType = eObjectAttribute_PinFormalType,
        ePinHotSwap = 224,
        ePinLength = eObjectAttribute_PinLength,
        ePinLongDescriptor = 225,
        ePinNameSettingsEx = 226,
        ePinNetMergePhysicalPinNumber = 227,
        ePinOverridesGlobalElectricalType = 228,
        ePinPinDebugName = 229,
        ePinPinDebuggerPort = 230,
        ePinShortDescriptor = 231,
        ePinSignalName = 232,
        ePinStubLength = 233,
        ePinStubLengthMode = 234,
        ePinSymbolInner = eObjectAttribute_PinIeeeSymbolInner,
        ePinSymbolInnerEdge = eObjectAttribute_PinIeeeSymbolInnerEdge,
        ePinSymbolLineWidth = eObjectAttribute_PinIeeeSymbolLineWidth,
        ePinSymbolOuter = eObjectAttribute_PinIeeeSymbolOuter,
        ePinSymbolOuterEdge = eObjectAttribute_PinIeeeSymbolOuterEdge,
        ePinToolPinId = 235,
        ePowerObjectStyle = eObjectAttribute_PowerObjectStyle,
        eRTFData = 236,
        eRadius = eObjectAttribute_Radius,
        eReadOnlyState = eObjectAttribute_ParameterReadOnlyState,
        eScaleFactor = eObjectAttribute_SymbolScaleFactor,
        eSchDocument = 237,
        eSecondaryBusDistribution = 238,
        eSecondaryBusIds = 239,
        eSecondaryRadius = eObjectAttribute_SecondaryRadius,
        eSheetSymbolFillDownColor = 240,
        eShowBorder = eObjectAttribute_TextFrameShowBorder,
        eShowFootprintData = 241,
        eShowName = eObjectAttribute_ShowName,
        eShowNetName = eObjectAttribute_PowerObjectShowNetName,
        eSide = 242,
        eSimulation = 243,
        eSize = 244,
        eSourceDatabaseTableName = 245,
        eSourceLibraryName = 246,
        eStartAngle = eObjectAttribute_StartAngle,
        eStartLineShape = eObjectAttribute_StartLineShape,
        eStyle = 247,
        eSuppressAll = 248,
        eSymbol = 249,
        eSymbolReference = 250,
        eTargetDatabaseTableName = 251,
        eTaskID = 252,
        eTaskMetaData = 253,
        eTaskTextBlocks = 254,
        /// <summary>
        /// eText is 255 here; member names are scoped by their enum, so TObjectId.eText (13) and
        /// TParameterType.eText (0) are unrelated numbers, and casting a value from one enum to
        /// another matches by number, not by name.
        /// </summary>
        eText = 255,
        eTextColor = eObjectAttribute_TextColor,
        eTextFontId = 256,
        eTextHorizontalAlignment = 257,
        eTextMargin = 258,
        eTextStyle = eObjectAttribute_BusTextStyle,
        eTransparent = eObjectAttribute_Transparent,
        eUniqueId = 259,
        eUnitId = 260,
        eUseFootprintRuleVariant = 261,
        eVariantParameters = 262,
        eVaultGuid = 263,
        eVerticesX = 264,
        eVerticesXFrac = 265,
        eVerticesY = 266,
        eVerticesYFrac = 267,
        eWidth = eObjectAttribute_Width,
        eWordWrap = eObjectAttribute_TextFrameWordWrap,
        // Names ExploreObjects uses for these members.
        oaAREACOLOR = eAreaColor,
        /// <summary>
        /// oaAccessible (268) and oaAutoSize (271) are fresh numbers, not the first-block codes
        /// eObjectAttribute_Accessible (39) and eObjectAttribute_AutoSize (11).
        /// </summary>
        oaAccessible = 268,
        oaAlignment = eAlignment,
        oaAllowDatabaseSynchronize = 269,
        oaAllowLibSynchronize = 270,
        oaArrowKind = eArrowKind,
        oaAutoPosition = eAutoPosition,
        oaAutoSize = 271,
        oaBasicEntryTextStyle = 272,
        oaCOLOR = eColor,
        oaClipToRect = eClipToRect,
        oaCollapsed = 273,
        oaComponentKind = eComponentKind,
        oaCornerX = eCornerX,
        oaCornerXRadius = eCornerXRadius,
        oaCornerY = eCornerY,
        oaCornerYRadius = eCornerYRadius,
        oaCrosssheetConnectorStyle = eCrossSheetConnectorStyle,
        oaCurrentPartID = 274,
        oaDesignatorLocked = 275,
        oaDesignator_CustomColor = 276,
        oaDesignator_CustomPosition_Margin = 277,
        oaDesignator_CustomPosition_RotationAnchor = 278,
        oaDesignator_CustomPosition_RotationRelative = 279,
        oaDesignator_FontMode = 280,
        oaDesignator_PositionMode = 281,
        oaDisplayMode = eDisplayMode,
        oaDistanceFromTop = eDistanceFromTop,
        oaEmbedImage = eEmbedImage,
        oaEndLineShape = eEndLineShape,
        oaErrorKind = 282,
        oaHeight = eHeight,
        oaHideConnectedName = 283,
        oaHorizontalAnchor = 284,
        oaIOType = eIOType,
        oaIsActive = eIsActive,
        oaIsGraphicallyLocked = 285,
        oaIsHidden = eIsHidden,
        oaIsSolid = eIsSolid,
        oaIsTransparent = 286,
        oaJustification_HorizontalPart = 287,
        oaJustification_VerticalPart = 288,
        oaKeepAspect = eKeepAspect,
        oaLineShapeSize = eLineShapeSize,
        oaLineStyle = eLineStyle,
        oaLineWidth = eLineWidth,
        oaLineWidth2 = 289,
        oaLocationX = eLocationX,
        oaLocationY = eLocationY,
        oaLocked = 290,
        oaMirrored = 291,
        oaName_CustomColor = 292,
        oaName_CustomPosition_Margin = 293,
        oaName_CustomPosition_RotationAnchor = 294,
        oaName_CustomPosition_RotationRelative = 295,
        oaName_FontMode = 296,
        oaName_PositionMode = 297,
        oaNoERC_Symbol = eNoErcSymbol,
        oaOBJECTID = eObjectId,
        oaOrientation = eOrientation,
        oaOuterEdgePinPackageLength = 298,
        oaParamType = eParamType,
        oaParameterSetStyle = eParameterSetStyle,
        oaPartIdLocked = 299,
        oaPinElectrical = 300,
        oaPinFormalType = ePinFormalType,
        oaPinLength = ePinLength,
        oaPinWidth = 301,
        oaPin_Symbol_LineWidth = ePinSymbolLineWidth,
        oaPowerObjectShowNetName = 302,
        oaPowerObjectStyle = ePowerObjectStyle,
        oaPrimaryConnectionPosition = 303,
        oaRadius = eRadius,
        oaScaleFactor = eScaleFactor,
        oaSecRadius = 304,
        oaSecondaryConnectionPosition = 305,
        oaSelectedVertex2X = 306,
        oaSelectedVertex2Y = 307,
        oaSelectedVertexX = 308,
        oaSelectedVertexY = 309,
        oaShowBorder = eShowBorder,
        oaShowDesignator = 310,
        oaShowDesignatorForGraphicalInstances = 311,
        oaShowHiddenFields = 312,
        oaShowHiddenPins = 313,
        oaShowName = eShowName,
        oaSide = eSide,
        oaSize = eSize,
        oaStartLineShape = eStartLineShape,
        oaStyle = eStyle,
        oaSuppressAll = eSuppressAll,
        oaSymbol = eSymbol,
        oaSymbol_Inner = 314,
        oaSymbol_InnerEdge = 315,
        oaSymbol_Outer = 316,
        oaSymbol_OuterEdge = 317,
        oaTEXTCOLOR = eTextColor,
        oaUnionIndex = 318,
        oaUseDBTableName = 319,
        oaUseLibraryName = 320,
        oaVerticalAnchor = 321,
        /// <summary>
        /// oaWith is a fresh 322, the largest value in this enum, and equals neither eWidth nor
        /// eObjectAttribute_Width (12).
        /// </summary>
        oaWith = 322,
        oaWordWrap = eWordWrap,
    }

    /// <summary>
    /// eNormal is 3 and ObjectCreationMode_UserInterface is 2; neither equals eCreate_Default, the
    /// 0 value an unset mode reads as.
    /// </summary>
    public enum TObjectCreationMode
    {
        eCreate_Default = 0,
        eCreate_GlobalCopy = 1,
        // Names the callers use for these members.
        ObjectCreationMode_UserInterface = 2,
        eNormal = 3,
    }

    /// <summary>
    /// The first block numbers object kinds 0 to 78 between the markers eFirstObjectID and
    /// eLastObjectId; the caller names alias those or take values from 79 up to 254, the largest
    /// here (IdComponent). A loop from eFirstObjectID while below eLastObjectId visits 78 values, 0
    /// to 77, and never reaches the fresh caller values.
    /// </summary>
    public enum TObjectId
    {
        /// <summary>
        /// eFirstObjectID is 0, so it is also what an unset TObjectId reads as.
        /// </summary>
        eFirstObjectID = 0,
        eClipBoardContainer = 1,
        eNote = 2,
        eProbe = 3,
        eRectangle = 4,
        eLine = 5,
        eConnectionLine = 6,
        eBusEntry = 7,
        eArc = 8,
        eEllipticalArc = 9,
        eRoundRectangle = 10,
        eImage = 11,
        ePie = 12,
        eTextFrame = 13,
        eRichTextDocument = 14,
        eEllipse = 15,
        eJunction = 16,
        ePolygon = 17,
        ePolyline = 18,
        eWire = 19,
        eBus = 20,
        eBezier = 21,
        eLabel = 22,
        eHyperlink = 23,
        eNetLabel = 24,
        eDesignator = 25,
        eSchComponent = 26,
        eParameter = 27,
        eParameterSet = 28,
        eParameterList = 29,
        eSheetName = 30,
        eSheetFileName = 31,
        eSheet = 32,
        eSchLib = 33,
        eSymbol = 34,
        eNoERC = 35,
        eErrorMarker = 36,
        ePin = 37,
        ePort = 38,
        ePowerObject = 39,
        eSheetEntry = 40,
        eSheetSymbol = 41,
        eTemplate = 42,
        eTaskHolder = 43,
        eMapDefiner = 44,
        eImplementationMap = 45,
        eImplementation = 46,
        eImplementationsList = 47,
        eCrossSheetConnector = 48,
        eCompileMask = 49,
        eOpenBusComponent = 50,
        eOpenBusLink = 51,
        eOpenBusDesignator = 52,
        eHarnessConnector = 53,
        eHarnessEntry = 54,
        eHarnessConnectorType = 55,
        eSignalHarness = 56,
        eOpenBusPort = 57,
        eHighLevelCodeSymbol = 58,
        eHighLevelCodeEntry = 59,
        eOpenBusPinGroup = 60,
        eBlanket = 61,
        eRTFLink = 62,
        eFSMState = 63,
        eFSMTransition = 64,
        eCommentThread = 65,
        eCommentThreadNote = 66,
        eFSMNote = 67,
        eDiagramModule = 68,
        eDiagramModuleName = 69,
        eDiagramModuleSource = 70,
        eDiagramConnector = 71,
        eDiagramBlock = 72,
        eDiagramHarness = 73,
        eDiagramHarnessName = 74,
        eDiagramHarnessSource = 75,
        eDiagramConnectorLink = 76,
        eDiagramPin = 77,
        /// <summary>
        /// eLastObjectId is 78, and DifferentialGroupRuleParameterSet starts the fresh numbers at
        /// 79, so a new first-block kind needs a number that collides with neither range.
        /// </summary>
        eLastObjectId = 78,
        // Names the callers use for these members.
        Arc = eArc,
        Bezier = eBezier,
        BusEntry = eBusEntry,
        CompileMask = eCompileMask,
        Container = eClipBoardContainer,
        CrossSheetConnector = eCrossSheetConnector,
        DifferentialGroupRuleParameterSet = 79,
        DisplayPair = 80,
        DocumentSheetDrawing = 81,
        DocumentSheetSymbol = 82,
        DocumentSheetSymbolEntry = 83,
        ESchPort = 84,
        ESchPowerObject = 85,
        Event = 86,
        FileLink = 87,
        ID_ELLIPSE = eEllipse,
        ID_ELLIPTICAL_ARC = eEllipticalArc,
        ID_ENTRY = 88,
        ID_ERRORMARKER = eErrorMarker,
        ID_HARNESSCONNECTOR = 89,
        ID_HARNESSTYPE = 90,
        IdArc = eArc,
        IdBezier = eBezier,
        IdBlanket = eBlanket,
        IdBorder = 91,
        IdBus = eBus,
        IdBusEntry = eBusEntry,
        IdCompileMask = eCompileMask,
        /// <summary>
        /// IdComponent is a fresh 254, whereas IdSchComponent, OBJ_COMPONENT,
        /// RT_OBJECT_ID_COMPONENT, eComponent and eComponentId all alias eSchComponent (26), so a
        /// value equal to IdComponent matches none of them.
        /// </summary>
        IdComponent = 254,
        IdComponentBody = 92,
        IdCrossSheetConnector = eCrossSheetConnector,
        IdDesignatorDisplay = 93,
        IdEllipse = eEllipse,
        IdEllipticalArc = eEllipticalArc,
        IdEmbeddedHarness = 94,
        IdGraphic = 95,
        IdHarnessConnector = eHarnessConnector,
        IdHarnessEntry = eHarnessEntry,
        IdImplementationList = eImplementationsList,
        IdJunction = eJunction,
        IdLabel = eLabel,
        IdLine = eLine,
        IdNetlabel = eNetLabel,
        IdNoerc = 96,
        IdNoteExpanded = 97,
        IdParameter = eParameter,
        IdParameterSet = eParameterSet,
        IdPieChart = 98,
        IdPolygon = ePolygon,
        IdPolyline = ePolyline,
        IdPort = ePort,
        IdPower = ePowerObject,
        IdProbe = eProbe,
        IdRectangle = eRectangle,
        IdRoundRectangle = eRoundRectangle,
        IdSchComponent = eSchComponent,
        IdSegment = 99,
        IdSheet = eSheet,
        IdSheetEntry = eSheetEntry,
        IdSheetFileName = eSheetFileName,
        IdSheetName = eSheetName,
        IdSheetSymbol = eSheetSymbol,
        IdSignalHarness = eSignalHarness,
        IdTextFrame = eTextFrame,
        IdWire = eWire,
        ImplementationISignal = 100,
        ImplementationList = eImplementationsList,
        InterfaceSheetSymbolModifier = 101,
        LibraryDescription = 102,
        LibraryParameter = 103,
        LibrarySchematic = eSchLib,
        NetLabel = eNetLabel,
        OBJECT_OFFPAGE_CONNECTOR = 104,
        OBJECT_PORT = ePort,
        OBJECT_POWER_OBJECT = ePowerObject,
        /// <summary>
        /// OBJECT_SHEETSYMBOL aliases eSheet (32), while SheetSymbol, IdSheetSymbol and
        /// OBJ_SHEET_SYMBOL alias eSheetSymbol (41); SCH_SHEETFILENAME and SCH_SHEETNAME likewise
        /// are 32, not 31 or 30.
        /// </summary>
        OBJECT_SHEETSYMBOL = eSheet,
        OBJECT_WIRELESS_SYMBOL = 105,
        OBJ_ARC = eArc,
        OBJ_BEZIER = eBezier,
        OBJ_BLANKET = eBlanket,
        OBJ_BUS = eBus,
        OBJ_BUS_ENTRY = eBusEntry,
        OBJ_COMPILE_MASK = eCompileMask,
        OBJ_COMPONENT = eSchComponent,
        OBJ_DESIGNATOR = eDesignator,
        OBJ_ELLIPSE = eEllipse,
        OBJ_ELLIPTICAL_ARC = eEllipticalArc,
        OBJ_ERROR_MARKER = eErrorMarker,
        OBJ_HARNESS_CONNECTOR = eHarnessConnector,
        OBJ_HARNESS_CONNECTOR_TYPE = eHarnessConnectorType,
        OBJ_HARNESS_ENTRY = eHarnessEntry,
        OBJ_HYPERLINK = eHyperlink,
        OBJ_IMAGE = eImage,
        OBJ_IMPLEMENTATION = eImplementation,
        OBJ_IMPLEMENTATION_LIST = eImplementationsList,
        OBJ_IMPLEMENTATION_MAP = eImplementationMap,
        OBJ_JUNCTION = eJunction,
        OBJ_LABEL = eLabel,
        OBJ_LINE = eLine,
        OBJ_MAP_DEFINER = eMapDefiner,
        OBJ_NET_LABEL = eNetLabel,
        OBJ_NOTE = eNote,
        OBJ_NO_ERC = eNoERC,
        OBJ_PARAMETER = eParameter,
        OBJ_PARAMETER_LIST = eParameterList,
        OBJ_PARAMETER_SET = eParameterSet,
        OBJ_PIE = ePie,
        OBJ_PIN = ePin,
        OBJ_POLYGON = ePolygon,
        OBJ_POLYLINE = ePolyline,
        OBJ_PORT = ePort,
        OBJ_POWER_OBJECT = ePowerObject,
        OBJ_PROBE = eProbe,
        OBJ_RECTANGLE = eRectangle,
        OBJ_RICH_TEXT_DOCUMENT = eRichTextDocument,
        OBJ_ROUND_RECTANGLE = eRoundRectangle,
        OBJ_RTF_LINK = eRTFLink,
        OBJ_SHEET_ENTRY = eSheetEntry,
        OBJ_SHEET_FILE_NAME = eSheetFileName,
        OBJ_SHEET_NAME = eSheetName,
        OBJ_SHEET_SYMBOL = eSheetSymbol,
        /// <summary>
        /// OBJ_SHEET_SYMBOL_V5 is a fresh 106 and equals no other sheet-symbol name.
        /// </summary>
        OBJ_SHEET_SYMBOL_V5 = 106,
        OBJ_SIGNAL_HARNESS = eSignalHarness,
        OBJ_SYMBOL = eSymbol,
        OBJ_TEMPLATE = eTemplate,
        OBJ_TEXT_FRAME = eTextFrame,
        OBJ_WIRE = eWire,
        Parameter = eParameter,
        ParameterFilter = 107,
        ParameterSet = eParameterSet,
        ParameterSetDisplayParameters = 108,
        Part = 109,
        Polygon = ePolygon,
        PowerObject = ePowerObject,
        Probe = eProbe,
        RT_OBJECT_ID_COMMENT_THREAD_NOTE = eCommentThreadNote,
        RT_OBJECT_ID_COMPONENT = eSchComponent,
        RT_OBJECT_ID_LIBRARY = eSchLib,
        ReferenceIdentifier = 110,
        Rule = 111,
        RuleForGlobalOptionCurrentDensity = 112,
        RuleForGlobalOptionMaxCurrent = 113,
        RuleForGlobalOptionMaxVoltage = 114,
        RuleForGlobalOptionRefDesDensity = 115,
        RuleForSchematicMinimumSeverityLevel = 116,
        RuleParameterSetStateDescriptions = 117,
        RuleParameterSetThermal = 118,
        RuleParameterSetTimingArrivalSetupHold = 119,
        RuleParameterSetTimingClocks = 120,
        RuleParameterSetTimingEnableDisable = 121,
        RuleParameterSetTimingExceptions = 122,
        RuleParameterSetTimingSequential = 123,
        RuleScopeTellOptionClockSchematic = 124,
        RuleScopeTellOptionDeviceSet = 125,
        RuleScopeTellOptionDifferentialSchematic = 126,
        Ruleset = 127,
        SCH_NAMECOMMENT = eSheetName,
        SCH_SHEETFILENAME = eSheet,
        SCH_SHEETNAME = eSheet,
        SERIALIZABLE_MAX = 128,
        SelectionMemory = 129,
        Sheet = eSheet,
        SheetEntry = eSheetEntry,
        SheetSymbol = eSheetSymbol,
        Unknown = 130,
        cConnectionObject = eConnectionLine,
        cCoreLabelObject = 131,
        cImplementationListObject = eImplementationsList,
        cParameterObject = eParameter,
        eAlias = 132,
        eArray = 133,
        eArrayPin = 134,
        eArrayToken = 135,
        eBackgroundDocument = 136,
        eBaseDefiner = 137,
        eBaseImplementation = 138,
        eBasicPolyline = 139,
        eBitmap = 140,
        eBlanketSch = 141,
        eBuffer = 142,
        eBuildDirective = 143,
        eBusEntryObject = eBusEntry,
        eBusObject = eBus,
        eBusSheetInterfaceEntry = 144,
        eClipBD_Container = 145,
        eClipboard = eClipBoardContainer,
        eCollectionChildPin = 146,
        eComment = eCommentThread,
        eCompPin = 147,
        eCompileMaskObject = eCompileMask,
        eComponent = eSchComponent,
        eComponentId = eSchComponent,
        eComponentInstance = 148,
        /// <summary>
        /// eComponentLibrary refers to eLibrary, which is declared further down; C# resolves such
        /// forward references, so both end up as eSchLib, 33, and only a reference cycle would stop
        /// compilation.
        /// </summary>
        eComponentLibrary = eLibrary,
        eComponentParameters = 150,
        eConnectionLink = eDiagramConnectorLink,
        eDesign = eSheet,
        eDesignItemId = 151,
        eDevice = 152,
        eDiffPair = 153,
        eDifferentialPair = 154,
        eDocument = eSheet,
        eEmbeddedImage = 155,
        eEmbeddedMoleculeObject = 156,
        eEmbeddedTable = 157,
        eError = eErrorMarker,
        eGATEGraphicalObject = 158,
        eGraphicalObject = 159,
        eHLC_SheetEntry = eSheetEntry,
        eHarnessType = eHarnessConnectorType,
        eHighLevelPortBus = 160,
        eIEEEsymbol = 161,
        eIOPort = 162,
        eImplementationImageFileHolder = 163,
        eImplementationList = eImplementationsList,
        eImplementationObject = eImplementation,
        eImplementationSource = 164,
        eIntegratedCircuitGraphicalObject = 165,
        eIntegratedCircuitPolygon = 166,
        eIntegratedComponentObject = 167,
        eIntegratedLibrary = 168,
        eLibrary = eSchLib,
        eLibraryDataObject = 169,
        eLibraryId = eSchLib,
        eLineBreak = 170,
        eNet = eWire,
        eNetHarnessConnector = 171,
        eNetSheetEntry = 172,
        eNetWireViewable = 173,
        eNoERCMarker = eNoERC,
        eNoErc = eNoERC,
        eNoErcObject = eNoERC,
        /// <summary>
        /// eNoObject, eNoObjectId, eNoErc, eNotErc, eNoERCMarker and eNoErcObject all alias eNoERC
        /// (35); none of them is 0, the value of an unset TObjectId.
        /// </summary>
        eNoObject = eNoERC,
        eNoObjectId = eNoERC,
        eNotErc = eNoERC,
        eObjUnknown = 176,
        eObjectTypePin = 177,
        eObjectTypePort = 178,
        eObjectTypeSheetEntry = 179,
        eOffSheetConnector = 180,
        eOpenTypeText = eHarnessConnectorType,
        eOverlayDocument = 182,
        eParabolicArc = 183,
        eParameterId = eParameter,
        eParameterSetVirtual = 184,
        eParameter_Designator = eDesignator,
        ePieChart = 185,
        ePolyBezier = 186,
        ePolyLine = 187,
        ePolyPolyBezier = 188,
        ePolyPolyline = ePolyline,
        ePortMap = 189,
        ePower = ePowerObject,
        ePowerLabel = 190,
        eRTFTextFrame = 191,
        eRTFTextLink = 192,
        eReviewGraphicalObject = 193,
        eSchBusEntry = eBusEntry,
        eSchComment = eCommentThreadNote,
        eSchCommentThread = eCommentThread,
        eSchConnectionLines = eConnectionLine,
        eSchContinuousNetItem = 198,
        eSchDocument = 199,
        eSchEmbeddedSheet = 200,
        eSchGromLabel = eHyperlink,
        eSchGroup = eClipBoardContainer,
        eSchHarness = 203,
        eSchHarnessConnector = 204,
        eSchHarnessEntry = 205,
        eSchHiddenPin = 206,
        /// <summary>
        /// HiddenPin aliases eSchHiddenPin, declared on the line above, so both are 206.
        /// </summary>
        HiddenPin = eSchHiddenPin,
        eSchIdentifier_PIN = 207,
        eSchIdentifier_SHEET = 208,
        eSchIdentifier_TABLE = 209,
        eSchImage = eImage,
        eSchImplementation = 211,
        eSchImplementationParameter = eDesignator,
        eSchLabel = eLabel,
        eSchLayer = eTemplate,
        eSchLibrary = eSchLib,
        eSchLine = 215,
        eSchMechanical = eLine,
        eSchNet = 217,
        eSchNoERC = eNoERC,
        eSchNoErc = eNoERC,
        eSchNote = eNote,
        eSchParameter = eParameter,
        eSchPieChart = ePie,
        eSchPin = ePin,
        eSchPinId = 224,
        eSchPort = ePort,
        eSchPowerObject = ePowerObject,
        eSchProbes = eProbe,
        eSchSignalHarness = eSignalHarness,
        eSchTemplate = 229,
        eSchTextFrame = eTextFrame,
        eSch_Polyline = ePolyline,
        eSheetFileNetObject = 231,
        eSheetNumberParameter = 232,
        eSheetTemplate = 233,
        eSignal = 252,
        eSplitterEntry = 234,
        eTEMPLATE = eTemplate,
        eTemplateObject = eTemplate,
        eTestPoint = 235,
        /// <summary>
        /// eText, eTextFrameId and eTextFrameObject all alias eTextFrame (13), while eTrueTypeText
        /// aliases eSheetName (30).
        /// </summary>
        eText = eTextFrame,
        eTextFrameId = eTextFrame,
        eTextFrameMappingData = 236,
        eTextFrameObject = eTextFrame,
        eTextFrameRenderData = 237,
        eTime = 238,
        eTrueTypeText = eSheetName,
        eUnknown = 240,
        eVQROMText = eSheetFileName,
        eVariant = 242,
        eViolationMarker = eErrorMarker,
        eWireObject = eWire,
        eWireVirtualParameterObject = 244,
        etSchematicDiagDPortType = 245,
        etSchematicDiagNetLabelType = 246,
        etSchematicDiagPinType = 247,
        etSchematicDiagPowerObjectType = 248,
        etSchematicDiagSheetEntryType = 249,
        etSchematicDiagSignalPortType = 250,
        smParameter = eParameter,
        smSheetFileName = eSheetFileName,
        smSheetName = eSheetName,
        /// <summary>
        /// eEmbeddedLibClipboard is the last member declared, at 253; declaration order here does
        /// not follow numeric order, since IdComponent (254) and eSignal (252) appear earlier.
        /// </summary>
        eEmbeddedLibClipboard = 253,
    }

    /// <summary>
    /// Two interface types; obcitPin at 0 is the default.
    /// </summary>
    public enum TOpenBusComponentInterfaceType
    {
        obcitPin = 0,
        obcitHarness = 1,
    }

    /// <summary>
    /// Component kinds 0 to 6 with obckProcessor as the zero default.
    /// </summary>
    public enum TOpenBusComponentKind
    {
        obckProcessor = 0,
        obckArbiter = 1,
        obckInterconnect = 2,
        obckPeripheral = 3,
        obckMemory = 4,
        obckConnector = 5,
        obckTerminator = 6,
    }

    /// <summary>
    /// Internal pin types 0 to 2; iptInterrupt is the zero default.
    /// </summary>
    public enum TOpenBusInternalPinType
    {
        iptInterrupt = 0,
        iptReset = 1,
        iptClock = 2,
    }

    /// <summary>
    /// Export types 0 to 3; ietNotExported at 0 is what an unset value reads as.
    /// </summary>
    public enum TOpenBusInterruptExportType
    {
        ietNotExported = 0,
        ietInternal = 1,
        ietExportedAsOutput = 2,
        ietExportedAsInput = 3,
    }

    /// <summary>
    /// Level is 0 and edge 1, so an unset interrupt kind reads as level.
    /// </summary>
    public enum TOpenBusInterruptKind
    {
        ikLevel = 0,
        ikEdge = 1,
    }

    /// <summary>
    /// ipNegative is 0, so an unset polarity reads as negative.
    /// </summary>
    public enum TOpenBusInterruptPolarity
    {
        ipNegative = 0,
        ipPositive = 1,
    }

    /// <summary>
    /// Port kinds 0 to 7 come in master and slave pairs, each master even and its slave the next
    /// odd number; obpkArbiterMaster is 2 and obpkArbiterSlave 3, so value &amp; 1 is 1 for every
    /// slave here.
    /// </summary>
    public enum TOpenBusPortKind
    {
        obpkPeripheralMaster = 0,
        obpkPeripheralSlave = 1,
        obpkArbiterMaster = 2,
        obpkArbiterSlave = 3,
        obpkInterconMaster = 4,
        obpkInterconSlave = 5,
        obpkConnectorMaster = 6,
        obpkConnectorSlave = 7,
    }

    /// <summary>
    /// Sides are numbered top 0, bottom 1, left 2, right 3, unlike TLeftRightSide, where left is 0
    /// and top is 2; casting a number across the two types turns psTop into eLeftSide.
    /// eOpenBusPortSide_Top aliases psTop.
    /// </summary>
    public enum TOpenBusPortSide
    {
        psTop = 0,
        psBottom = 1,
        psLeft = 2,
        psRight = 3,
        // Names the callers use for these members.
        eOpenBusPortSide_Top = psTop,
    }

    /// <summary>
    /// eOpenBusPortType_Input is a fresh 3, alongside unspecified 0, master 1 and slave 2.
    /// </summary>
    public enum TOpenBusPortType
    {
        obptUnspecified = 0,
        obptMaster = 1,
        obptSlave = 2,
        // Names the callers use for these members.
        eOpenBusPortType_Input = 3,
    }

    /// <summary>
    /// Part fields 1 to 8 have values 0 to 7, one below the digit in their names, so field n is n -
    /// 1; eIgnore follows at 8.
    /// </summary>
    public enum TOrcadFootPrint
    {
        ePartfield1 = 0,
        ePartfield2 = 1,
        ePartfield3 = 2,
        ePartfield4 = 3,
        ePartfield5 = 4,
        ePartfield6 = 5,
        ePartfield7 = 6,
        ePartfield8 = 7,
        eIgnore = 8,
    }

    /// <summary>
    /// eParameterSetLarge is 0 and eParameterSetTiny 1; the caller names take fresh values 2 to 5,
    /// so eParameterSetCompact (4) and eParameterSetStandard (5) alias neither.
    /// </summary>
    public enum TParameterSetStyle
    {
        eParameterSetLarge = 0,
        eParameterSetTiny = 1,
        // Names the callers use for these members.
        eFullText = 2,
        eParameterNames = 3,
        eParameterSetCompact = 4,
        eParameterSetStandard = 5,
    }

    /// <summary>
    /// Four types 0 to 3. Most caller names alias eParameterType_String (0), and eBoolean, eInteger
    /// and eFloat alias their counterparts; the only fresh value is eParameter_NoType at 8, so an
    /// unset type reads as String, not NoType.
    /// </summary>
    public enum TParameterType
    {
        eParameterType_String = 0,
        eParameterType_Boolean = 1,
        eParameterType_Integer = 2,
        eParameterType_Float = 3,
        // Names the callers use for these members.
        PARAMETER = eParameterType_String,
        String = eParameterType_String,
        eBoolean = eParameterType_Boolean,
        eFloat = eParameterType_Float,
        eInteger = eParameterType_Integer,
        ePTString = eParameterType_String,
        eParamType_STRING = eParameterType_String,
        eParameterKind_Generic = eParameterType_String,
        eParameter_NoType = 8,
        eParameter_String = eParameterType_String,
        eRULE_PARAMETER = eParameterType_String,
        eSTRING_PARAMETER = eParameterType_String,
        eString = eParameterType_String,
        eText = eParameterType_String,
        eTypeString = eParameterType_String,
        kPT_STRING = eParameterType_String,
    }

    /// <summary>
    /// The first four values fit bit arithmetic: eReadOnly_Name (1) | eReadOnly_Value (2) gives 3,
    /// eReadOnly_NameAndValue. The caller names alias three of these and otherwise take fresh
    /// values 4 to 19.
    /// </summary>
    public enum TParameter_ReadOnlyState
    {
        eReadOnly_None = 0,
        eReadOnly_Name = 1,
        eReadOnly_Value = 2,
        eReadOnly_NameAndValue = 3,
        // Names the callers use for these members.
        eParameterReadOnly_All = 4,
        eParameterReadOnly_Style = 5,
        eParameter_AllReadOnly = 6,
        eParameter_NameReadOnly = eReadOnly_Name,
        eParameter_None = eReadOnly_None,
        eParameter_ReadOnly = 7,
        eParameter_ReadOnlyState_Visual = 8,
        eParameter_ReadOnly_AttributeValueNotEditable = 9,
        eParameter_ReadOnly_NotEditableInProperties = 10,
        eParameter_ValueReadOnly = eReadOnly_Value,
        ePrmRS_UserDefined = 11,
        eReadOnlyCompletely = 12,
        eReadOnlyOnRight = 13,
        eReadOnlyState_ParameterAndText = 14,
        eReadOnlyState_Property = 15,
        eReadOnlyState_System = 16,
        kROS_No = 17,
        kROS_ReadOnly = 18,
        ps_Editable = 19,
    }

    /// <summary>
    /// Default is 0 and Custom 1, aliased by eDefault, ePinItemDefault, eCustom and ePinItemCustom;
    /// the fresh values 2 to 6 include ePirM_Custom (5), which does not equal ePinItemMode_Custom.
    /// </summary>
    public enum TPinItemMode
    {
        ePinItemMode_Default = 0,
        ePinItemMode_Custom = 1,
        // Names the callers use for these members.
        eCustom = ePinItemMode_Custom,
        eDefault = ePinItemMode_Default,
        eMode_CustomSet = 2,
        eMode_InspectorBased = 3,
        ePinItemCustom = ePinItemMode_Custom,
        ePinItemDefault = ePinItemMode_Default,
        ePinItemMode_Normal = 4,
        ePirM_Custom = 5,
        ePirM_Standard = 6,
    }

    /// <summary>
    /// Run modes 0 to 2; eCreateForm is the zero default.
    /// </summary>
    public enum TPinReportDialogRunMode
    {
        eCreateForm = 0,
        eAddString = 1,
        eRunDialog = 2,
    }

    /// <summary>
    /// raPin is 0 and raComponent 1; the caller names take fresh values 2 to 8, so ePinLocation (2)
    /// and ePinTextRotationAnchorPin (3) do not equal raPin.
    /// </summary>
    public enum TPinTextRotationAnchor
    {
        raPin = 0,
        raComponent = 1,
        // Names the callers use for these members.
        ePinLocation = 2,
        ePinTextRotationAnchorPin = 3,
        ePinTextRotationAnchor_Left = 4,
        ePirTRA_BottomLeft = 5,
        ePirTRA_Pivot = 6,
        eSymbolCenter = 7,
        tra_ReferencePointLocation = 8,
    }

    /// <summary>
    /// Only PlacementMode_Single aliases a first-block value (0); DragDrop, INTERACTIVE and the
    /// rest take fresh values 2 to 7, ePlacementMode_Modal among them at 7.
    /// </summary>
    public enum TPlacementMode
    {
        ePlacementMode_Single = 0,
        ePlacementMode_Multiple = 1,
        // Names the callers use for these members.
        DragDrop = 2,
        INTERACTIVE = 3,
        PLACEMENT_INSERT = 4,
        PlacementMode_Drag = 5,
        PlacementMode_Single = ePlacementMode_Single,
        eApplyModalGraphicalEdit = 6,
        ePlacementMode_Modal = 7,
    }

    /// <summary>
    /// The zero value is eSingleObjectPlacementProcessAborted, so a result left unset reads as that
    /// abort; eObjectPlacementSuccessfull is 2 and ePlacementProcessStarted 3.
    /// </summary>
    public enum TPlacementResult
    {
        eSingleObjectPlacementProcessAborted = 0,
        eWholeObjectPlacementAborted = 1,
        eObjectPlacementSuccessfull = 2,
        ePlacementProcessStarted = 3,
    }

    /// <summary>
    /// Cutter modes 0 to 2; eCutterSnapToSegment is the zero default.
    /// </summary>
    public enum TPolylineCutterMode
    {
        eCutterSnapToSegment = 0,
        eCutterGridSize = 1,
        eCutterFixedLength = 2,
    }

    /// <summary>
    /// The first block runs 0 to 7; ePortLeft (1) | ePortRight (2) gives 3, ePortLeftRight, and
    /// ePortTop (5) | ePortBottom (6) gives 7, ePortTopBottom. The caller names alias these or take
    /// fresh values 8 to 30, not declared in numeric order: eBottomBottom (29) and eLeftLeft (30)
    /// sit among the lower numbers.
    /// </summary>
    public enum TPortArrowStyle
    {
        ePortNone = 0,
        ePortLeft = 1,
        ePortRight = 2,
        ePortLeftRight = 3,
        ePortNoneVertical = 4,
        ePortTop = 5,
        ePortBottom = 6,
        ePortTopBottom = 7,
        // Names the callers use for these members.
        eArrow_Bottom = ePortBottom,
        eArrow_Left = ePortLeft,
        eArrow_Right = ePortRight,
        eBottom = ePortBottom,
        eBottomBottom = 29,
        eBottomTicNarrow = 8,
        eBottomTicWide = 9,
        eLeft = ePortLeft,
        eLeftLeft = 30,
        eLeftTicNarrow = 10,
        eLeftTicWide = 11,
        eNoArrow_Right = 12,
        /// <summary>
        /// ePortArrowBoth (13) is a fresh value, not ePortLeftRight (3), while ePortArrowLeft and
        /// ePortArrowRight do alias 1 and 2.
        /// </summary>
        ePortArrowBoth = 13,
        ePortArrowBothNeck = 14,
        ePortArrowLeft = ePortLeft,
        ePortArrowLeftNeck = 15,
        ePortArrowNone = ePortNone,
        ePortArrowNoneNeck = 16,
        ePortArrowRight = ePortRight,
        ePortArrowRightNeck = 17,
        ePortArrowStyle_Left_Away = 18,
        ePortArrowStyle_Left_Within = 19,
        ePortArrowStyle_None = ePortNone,
        ePortArrowStyle_Right = ePortRight,
        ePortArrowStyle_Right_Away = 20,
        /// <summary>
        /// The ef_PortIs names take 21 to 27 and f_PortIsBusInput 28; ef_PortIsInput, for example,
        /// is 23 whereas TPortIO.ePortInput is 2, and casting between the two types maps by number.
        /// </summary>
        ef_PortIsBidirectional = 21,
        ef_PortIsHiZ = 22,
        ef_PortIsInput = 23,
        ef_PortIsOpenEmitterIn = 24,
        ef_PortIsOpenEmitterOut = 25,
        ef_PortIsOutput = 26,
        ef_PortIsUnspecified = 27,
        f_PortIsBusInput = 28,
        smNone = ePortNone,
    }

    /// <summary>
    /// Origin (1) | Extremity (2) gives 3, ePortConnectedEnd_Both, which ePortConnectedBoth
    /// aliases; ePortConnectedLeft (4), ePortConnectedRight (5) and ePortUnknown (6) are fresh
    /// values.
    /// </summary>
    public enum TPortConnectedEnd
    {
        ePortConnectedEnd_None = 0,
        ePortConnectedEnd_Origin = 1,
        ePortConnectedEnd_Extremity = 2,
        ePortConnectedEnd_Both = 3,
        // Names the callers use for these members.
        ePortConnectedBoth = ePortConnectedEnd_Both,
        ePortConnectedLeft = 4,
        ePortConnectedRight = 5,
        ePortUnknown = 6,
    }

    /// <summary>
    /// Unspecified 0, Output 1, Input 2 and Bidirectional 3, so Output | Input yields 3; every
    /// caller name aliases one of these except ePortAndBetween, a fresh 4.
    /// </summary>
    public enum TPortIO
    {
        ePortUnspecified = 0,
        ePortOutput = 1,
        ePortInput = 2,
        ePortBidirectional = 3,
        // Names the callers use for these members.
        eBidirectional = ePortBidirectional,
        eInput = ePortInput,
        eOutput = ePortOutput,
        ePortAndBetween = 4,
        ePortBidirect = ePortBidirectional,
        ePortIO_Bidi = ePortBidirectional,
        ePortIO_Input = ePortInput,
        ePortIO_Output = ePortOutput,
        ePortIO_Unspecified = ePortUnspecified,
        eUnspecified = ePortUnspecified,
    }

    /// <summary>
    /// Styles 0 to 10 include the four eGOST members 7 to 10, which the ePowerGost names alias; the
    /// other caller names take fresh values 11 to 23, so ePowerPowerGround (20) and
    /// ePowerSignalGround (21) are not ePowerGndPower (4) or ePowerGndSignal (5).
    /// </summary>
    public enum TPowerObjectStyle
    {
        ePowerCircle = 0,
        ePowerArrow = 1,
        ePowerBar = 2,
        ePowerWave = 3,
        ePowerGndPower = 4,
        ePowerGndSignal = 5,
        ePowerGndEarth = 6,
        eGOSTPowerArrow = 7,
        eGOSTPowerGndPower = 8,
        eGOSTPowerGndEarth = 9,
        eGOSTPowerBar = 10,
        // Names the callers use for these members.
        ePowerAccent = 11,
        ePowerEarthWithSlash = 12,
        ePowerGndDigital = 13,
        ePowerGndEarthSignal = 14,
        ePowerGndPGND = 15,
        ePowerInputExcl = 16,
        ePowerObjectStyle_Bar = ePowerBar,
        ePowerOutputExcl = 17,
        ePowerPortLeft = 18,
        ePowerPortRight = 19,
        ePowerPowerGround = 20,
        ePowerSignalGround = 21,
        ePowerThreeState = 22,
        smNone = 23,
        ePowerGostArrow = eGOSTPowerArrow,
        ePowerGostPowerGround = eGOSTPowerGndPower,
        ePowerGostEarth = eGOSTPowerGndEarth,
        ePowerGostBar = eGOSTPowerBar,
    }

    /// <summary>
    /// Print kinds 0 to 2; ePrintKind_FullColor is the zero default.
    /// </summary>
    public enum TPrintKind
    {
        ePrintKind_FullColor = 0,
        ePrintKind_GrayScale = 1,
        ePrintKind_Monochrome = 2,
    }

    /// <summary>
    /// Ranges are all 0, selected 1 and pages 2, so an unset range reads as ePrintRangeAll.
    /// </summary>
    public enum TPrintRange
    {
        ePrintRangeAll = 0,
        ePrintRangeSelected = 1,
        ePrintRangePages = 2,
    }

    /// <summary>
    /// A single document is 0 and all documents 1.
    /// </summary>
    public enum TPrinterBatch
    {
        ePrintSingleDocument = 0,
        ePrintAllDocuments = 1,
    }

    /// <summary>
    /// Colour is 0 and monochrome 1, so an unset mode reads as colour.
    /// </summary>
    public enum TPrinterColorMode
    {
        ePrinterColorModeColor = 0,
        ePrinterColorModeMonochrome = 1,
    }

    /// <summary>
    /// eProbeMethodAllNets is 0 and the default; probed nets only is 1.
    /// </summary>
    public enum TProbeMethod
    {
        eProbeMethodAllNets = 0,
        eProbeMethodProbedNetsOnly = 1,
    }

    /// <summary>
    /// Hollow is 0 and solid 1, so an unset rectangle style reads as hollow.
    /// </summary>
    public enum TRectangleStyle
    {
        eRectangleHollow = 0,
        eRectangleSolid = 1,
    }

    /// <summary>
    /// Single is 0 and Project 1; no other device-symbol targets exist.
    /// </summary>
    public enum TRefactorDeviceSymbolTarget
    {
        eRefactorDeviceSymbol_Single = 0,
        eRefactorDeviceSymbol_Project = 1,
    }

    /// <summary>
    /// Shares 0 and 1 for Single and Project with the device-symbol enum but also has
    /// eRefactorNormalSymbol_Workspace at 2, so a value of 2 carried across to
    /// TRefactorDeviceSymbolTarget matches none of its members.
    /// </summary>
    public enum TRefactorNormalSymbolTarget
    {
        eRefactorNormalSymbol_Single = 0,
        eRefactorNormalSymbol_Project = 1,
        eRefactorNormalSymbol_Workspace = 2,
    }
}
